/*
 * Generic EventArgs carrying one, two or three read-only values. Each arity inherits the previous
 * one, so a handler typed for EventArgs<T> also accepts the two- and three-value forms.
 */
using System;

namespace Components.CCustomItems
{
	public class EventArgs<T> : EventArgs
	{
		private T m_value1;
		public EventArgs(T value1)
		{
			this.m_value1 = value1;
		}
		public T Value1
		{
			get
			{
				return m_value1;
			}
		}
	}

	public class EventArgs<T, U> : EventArgs<T>
	{
		private U m_value2;
		public EventArgs(T value1, U value2):base (value1)
		{
			this.m_value2 = value2;
		}
		public U Value2
		{
			get
			{
				return m_value2;
			}
		}
	}

	public class EventArgs<T, U, V> : EventArgs<T, U>
	{
		private V m_value3;
		public EventArgs(T value1, U value2, V value3):base (value1, value2)
		{
			this.m_value3 = value3;
		}
		public V Value3
		{
			get
			{
				return m_value3;
			}
		}
	}
}
