/*
 * Keeps two bounded command lists with the newest entry at index 0. Undo executes the front undo
 * command and moves it to the front of the redo list, and Redo does the reverse. The same object
 * serves both directions because a command such as the layer command swaps state on every Execute.
 * When a list is full, adding a command drops and disposes its oldest entry. Dispose disposes
 * every stored command and then empties both lists.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// 执行撤消和恢复操作的类。
	/// 维护两个队列：undoList 和 redoList。
	/// </summary>
	public class UndoRedoManager : IDisposable
	{
		public UndoRedoManager()
		{
			// Set before the lists are built because it is also their initial capacity.
			UndoLevel = 20;
            
			m_undoList = new ArrayList(UndoLevel);
			m_redoList = new ArrayList(UndoLevel);
		}

		#region Public 属性
        
		/// <summary>
		/// 是否可以执行一次“撤消”操作。
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return (m_undoList.Count > 0);
			}
		}

		/// <summary>
		/// 是否可以执行一次“恢复”操作。
		/// </summary>
		public bool CanRedo
		{
			get
			{
				return (m_redoList.Count > 0);
			}
		}

		/// <summary>
		/// 队列的最大长度。
		/// </summary>
		public int UndoLevel
		{
			get
			{
				return m_undoLevel;
			}

			set
			{
				// Negative values are ignored and the previous level is kept.
				if( value >= 0 )
					m_undoLevel = value;
			}
		}

		#endregion
        
		#region Public Function
		/// <summary>
		/// 执行一次“撤消”操作。
		/// </summary>
		public void Undo()
		{
			if( CanUndo )
			{
				IUndoRedoCommand undoCommand = (IUndoRedoCommand) m_undoList[0];
				undoCommand.Execute();

				// The command is removed only after Execute returns, so it stays in the list if
				// Execute throws.
				m_undoList.Remove( undoCommand );
				AddRedo( undoCommand );
			}
		}

		/// <summary>
		/// 执行一次“恢复”操作。
		/// </summary>
		public void Redo()
		{
			if( CanRedo )
			{
				IUndoRedoCommand redoCommand = (IUndoRedoCommand) m_redoList[0];
				redoCommand.Execute();

				m_redoList.Remove( redoCommand );
				AddUndo( redoCommand );
			}
		}

		/// <summary>
		/// 增加一个“恢复”命令。
		/// 如果队列长度已经达到最大值，则删除最后一个。
		/// </summary>
		/// <param name="redoCommand">恢复命令接口对象</param>
		public void AddRedo( IUndoRedoCommand redoCommand )
		{
			if( redoCommand != null )
			{
				if( m_redoList.Count < UndoLevel )
				{
					m_redoList.Insert( 0, redoCommand );
				}
				else
				{
					// Example: with UndoLevel 20 and 20 entries, index 19 (the oldest) is removed
					// and disposed, and the new command goes to index 0, so the count stays at 20.
					IUndoRedoCommand lastRedoCommand = (IUndoRedoCommand) m_redoList[UndoLevel -1];
					m_redoList.Remove( lastRedoCommand );
					lastRedoCommand.Dispose();

					m_redoList.Insert( 0, redoCommand );
				}
			}
		}

		/// <summary>
		/// 增加一个“撤消”命令。
		/// 如果队列长度已经达到最大值，则删除最后一个。
		/// </summary>
		/// <param name="undoCommand">撤消命令接口对象</param>
		public void AddUndo( IUndoRedoCommand undoCommand )
		{
			if( undoCommand != null )
			{
				if( m_undoList.Count < UndoLevel )
				{
					m_undoList.Insert( 0, undoCommand );
				}
				else
				{
					IUndoRedoCommand lastUndoCommand = (IUndoRedoCommand) m_undoList[UndoLevel -1];
					m_undoList.Remove( lastUndoCommand );
					lastUndoCommand.Dispose();

					m_undoList.Insert( 0, undoCommand );
				}
			}
		}

		/// <summary>
		/// 清除undoList和redoList。
		/// </summary>
		public void Clear()
		{
			// Drops references without disposing them, unlike Dispose below.
			m_undoList.Clear();
			m_redoList.Clear();
		}

		public void Dispose()
		{
			IEnumerator ie = m_undoList.GetEnumerator();
			// The loop stops at the first null entry, but AddUndo and AddRedo never insert null.
			while( ie.MoveNext() && ie.Current != null )
			{
				IUndoRedoCommand undoCommand = ie.Current as IUndoRedoCommand;
				undoCommand.Dispose();
			}

			ie = m_redoList.GetEnumerator();
			while( ie.MoveNext() && ie.Current != null )
			{
				IUndoRedoCommand redoCommand = ie.Current as IUndoRedoCommand;
				redoCommand.Dispose();
			}

			this.Clear();
		}
        
		/// <summary>
		/// 清除redoList。
		/// </summary>
		public void ClearRedoList()
		{
			// Each redo command is disposed as it is removed, so it cannot be executed again.
			while( this.CanRedo )
			{
				IUndoRedoCommand redoCommand = (IUndoRedoCommand) m_redoList[0];

				m_redoList.Remove( redoCommand );
				redoCommand.Dispose();
			}
		}
		#endregion
        
		private int m_undoLevel;
		private ArrayList m_undoList;
		private ArrayList m_redoList;
	}
}
