/*
 * Declares undo, redo and add-undo operations with CanUndo and CanRedo queries, plus a disposable
 * command type that exposes only Execute.
 */
using System;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for IUndoRedo.
	/// </summary>
	public interface IUndoRedo
	{
        void    AddUndo();
        void    Redo();
        void    Undo();

        bool    CanUndo
        {
            get;
        }
        bool    CanRedo
        {
            get;
        }
    }

	public interface IUndoRedoCommand : IDisposable
	{
        void Execute();
    }
}
