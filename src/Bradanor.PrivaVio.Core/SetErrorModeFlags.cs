namespace Bradanor.PrivaVio.Core{
    public enum SetErrorModeFlags : int
    {
        /// <summary>
        /// Bit flags to combine with OR; SEM_DEFAULT (zero) clears all of them.
        /// </summary>
        SEM_DEFAULT = 0x0000, //Use system error handling. 
        SEM_FAILCRITICALERRORS = 0x0001, // The system does not display the critical-error-handler message box. 
        SEM_NOGPFAULTERRORBOX = 0x0002, // The system does not display the general-protection-fault message box.  
        SEM_NOALIGNMENTFAULTEXCEPT = 0x0004, // Automatically fix alignment faults caused by unaligned memory accesses.  
        /// <summary>
        /// 0x8000 stands apart from the low bits, so it ORs cleanly with the others.
        /// </summary>
        SEM_NOOPENFILEERRORBOX = 0x8000, //The system does not display a message box when it fails to find a file. 
    }
}
