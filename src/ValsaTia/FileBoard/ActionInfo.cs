/*
 * Records one action's items together with the action type that reverses it. Add and Delete map to
 * each other; every other type is stored unchanged as its own reversal.
 */
using System.Collections;
using System.Windows.Forms;

namespace ValsaTia.FileBoard
{
	public class ActionInfo
	{
		private ActionType m_reversionType;

		private ArrayList m_itemsInfo;

		public ActionType ReversionType => m_reversionType;

		public ArrayList ActionItems => m_itemsInfo;

		public ActionInfo(ActionType executedActionType, ArrayList itemsInfo)
		{
			switch (executedActionType)
			{
			default:
				m_reversionType = executedActionType;
				break;
			case ActionType.Add:
				m_reversionType = ActionType.Delete;
				break;
			case ActionType.Delete:
				m_reversionType = ActionType.Add;
				break;
			}
			m_itemsInfo = itemsInfo;
		}

		/// <summary>
		/// Only shows a message; ReversionType keeps its default value and ActionItems stays null.
		/// </summary>
		public ActionInfo()
		{
			MessageBox.Show("Use the constructor \"ActionInfo(ActionType , ArrayList^ )\".");
		}
	}
}
