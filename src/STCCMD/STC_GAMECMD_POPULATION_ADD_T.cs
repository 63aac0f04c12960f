/*
 * Holds a single signed integer, nProduction1, and no result code.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_POPULATION_ADD_T
    {
        public int nProduction1;
    }
}
