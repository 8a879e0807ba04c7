/*
 * Win32 LoadLibraryEx option bits; each value is a separate bit, so they can be combined with OR.
 */
namespace Bradanor.PrivaVio.Core{
    public enum LoadLibraryExFlags : int
    {
        DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
        LOAD_LIBRARY_AS_DATAFILE = 0x00000002,
        LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008,
        LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,
    }
}
