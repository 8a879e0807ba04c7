/*
 * Fields in the order of the shell DLLVERSIONINFO structure, which holds a DLL's major, minor and
 * build numbers and its platform.
 */
using System;

namespace Bradanor.PrivaVio.Core{
    [Serializable()]
    public struct DLLVERSIONINFO
    {
        public int cbSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformID;
    }
}
