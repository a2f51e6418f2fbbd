/*
 * Empty subclass that runs GenericCharacterMain's main-state behavior unchanged.
 */
using EntityStates;
using RoR2;

namespace Syribex
{
    internal class CharacterMain : GenericCharacterMain
    {
    }
}
