/*
 * Holds the one INI handler that ViewModel creates and the view models read.
 */
using ASLFileHandler;

namespace EvtaRix
{
    static class GlobalVars
    {
        public static INIConfigHandler INIHandler;
    }
}
