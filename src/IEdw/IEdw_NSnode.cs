/*
 * Describes one node of a tree, holding a name, a numeric ID, an integer type and an array of
 * child nodes, each behind a plain get/set property.
 */
using System;

namespace IEdw
{
	public class IEdw_NSnode
	{
		private string mName;

		private uint mNodeID;

		private int mType;

		private IEdw_NSnode[] mChildren;

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public uint NodeID
		{
			get
			{
				return mNodeID;
			}
			set
			{
				mNodeID = value;
			}
		}

		public int Type
		{
			get
			{
				return mType;
			}
			set
			{
				mType = value;
			}
		}

		public IEdw_NSnode[] Children
		{
			get
			{
				return mChildren;
			}
			// Stores the array reference as given, so changes to the caller's array show through
			// Children.
			set
			{
				mChildren = value;
			}
		}
	}
}
