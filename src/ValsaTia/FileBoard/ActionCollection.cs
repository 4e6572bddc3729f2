/*
 * Keeps undo and redo history as two stacks of ActionInfo records. Recording a new action pushes
 * it on the undo stack and empties the redo stack. After an undo or redo, the caller hands in the
 * record for the reversed step; it goes onto the opposite stack while the top of the source stack
 * is dropped.
 */
using System;
using System.Collections;

namespace ValsaTia.FileBoard
{
	internal class ActionCollection : IDisposable
	{
		private Stack m_stackUndo;

		private Stack m_stackRedo;

		public bool CanUndo
		{
			get
			{
				return m_stackUndo.Count > 0;
			}
		}

		public bool CanRedo
		{
			get
			{
				return m_stackRedo.Count > 0;
			}
		}

		public ActionCollection()
		{
			m_stackUndo = new Stack();
			m_stackRedo = new Stack();
		}

		private void ReleaseStacks()
		{
			if (m_stackUndo is IDisposable disposable)
			{
				disposable.Dispose();
			}
			if (m_stackRedo is IDisposable disposable2)
			{
				disposable2.Dispose();
			}
		}

		public void SaveAction(ActionInfo info)
		{
			// A new action invalidates everything that had been undone, so it can no longer be
			// redone.
			m_stackRedo.Clear();
			m_stackUndo.Push(info);
		}

		/// <summary>
		/// The redo stack must not be empty, or Stack.Pop throws InvalidOperationException.
		/// </summary>
		public void SaveActionAfterRedoing(ActionInfo info)
		{
			m_stackRedo.Pop();
			m_stackUndo.Push(info);
		}

		public void SaveActionAfterUndoing(ActionInfo info)
		{
			// The undo stack must not be empty, or Stack.Pop throws InvalidOperationException.
			m_stackUndo.Pop();
			m_stackRedo.Push(info);
		}

		public ActionInfo GetActionInfoToRedo()
		{
			if (0 < m_stackRedo.Count)
			{
				return (ActionInfo)m_stackRedo.Peek();
			}
			return null;
		}

		/// <summary>
		/// Throws InvalidOperationException on an empty undo stack, unlike GetActionInfoToRedo,
		/// which returns null; check CanUndo first.
		/// </summary>
		public ActionInfo GetActionInfoToUndo()
		{
			return (ActionInfo)m_stackUndo.Peek();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseStacks();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
