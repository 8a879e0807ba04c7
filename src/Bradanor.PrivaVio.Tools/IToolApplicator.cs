using System;

namespace Bradanor.PrivaVio.Tools
{
    public interface IToolApplicator : IDisposable
    {
        /// <summary>
        /// Update this tool result by current data
        /// </summary>
        void Update();
    }
}
