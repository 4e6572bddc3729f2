/*
 * A mutable pair of float X and Y coordinates. Being a struct, it is copied on assignment, so
 * changing a copy leaves the original as it was.
 */
using System;

namespace ValsaTia.Windows.Forms
{
	[Serializable]
	public struct FloatPoint
	{
		private float m_x;

		private float m_y;

		public float X
		{
			get
			{
				return m_x;
			}
			set
			{
				m_x = value;
			}
		}

		public float Y
		{
			get
			{
				return m_y;
			}
			set
			{
				m_y = value;
			}
		}

		public FloatPoint(float x, float y)
		{
			m_x = x;
			m_y = y;
		}
	}
}
