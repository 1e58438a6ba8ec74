/*
 * Stores string properties for each node in a tree of nodes. Properties live in a dictionary:
 * setting an existing name overwrites it, and reading a missing name yields an empty string.
 * SetParent links both directions by also adding the node to the parent's child list, which is
 * created on the first AddChild.
 */
namespace _3DExp
{
    public class SWFileInfoWrapper
    {
        System.Collections.Generic.Dictionary<string, string> mData;
        System.Collections.Generic.List<SWFileInfoWrapper> mChildren;
        SWFileInfoWrapper mParent;
        int mCurrent;
        
        public SWFileInfoWrapper()
        {
            mData = new System.Collections.Generic.Dictionary<string, string>();

            mChildren = null;

            mParent = null;
            mCurrent = 0;
        }
		public void SetProperty(string iName, string iValue)
		{
			if (mData.ContainsKey(iName))
				mData[iName] = iValue;
			else
				mData.Add(iName, iValue);

			System.GC.KeepAlive(this);
		}
		public string GetProperty(string iName)
		{
			if (mData.ContainsKey(iName))
			{
				string value = mData[iName];
				System.GC.KeepAlive(this);
				return value;
			}
			System.GC.KeepAlive(this);
			return "";
		}
		public void GetProperty(string iName, ref string oValue)
		{

			if (mData.ContainsKey(iName))
				oValue = mData[iName];
			else
				oValue = "";

			System.GC.KeepAlive(this);
		}
		public System.Collections.Generic.Dictionary<string, string> GetData()
		{
			// Returns the live dictionary rather than a copy, so changes the caller makes show up
			// in later GetProperty calls.
			return mData;
		}
		public void SetParent(SWFileInfoWrapper iParent)
		{
			// AddChild keeps duplicates, so calling this twice with the same parent appends this
			// node twice; a former parent's child list is left as it was.
			mParent = iParent;
			if (iParent != null)
				iParent.AddChild(this);
		}
		public SWFileInfoWrapper GetParent()
		{
			return mParent;
		}
		public void AddChild(SWFileInfoWrapper iChild)
		{
			if (mChildren == null)
			{
				mChildren = new System.Collections.Generic.List<SWFileInfoWrapper>();
			}
			mChildren.Add(iChild);
			System.GC.KeepAlive(this);
		}
		public System.Boolean HasChildren()
		{
			bool ReturnValue;
			if (mChildren != null && mChildren.Count > 0)
			{
				ReturnValue = true;
			}
			else
			{
				ReturnValue = false;
			}
			System.GC.KeepAlive(this);
			return ReturnValue;
		}
		public SWFileInfoWrapper GetChildAt(int index)
		{
			if (mChildren != null)
			{
				// Once children exist, an index outside 0 to Count-1 throws
				// ArgumentOutOfRangeException; before the first child, any index returns null.
				var result = mChildren[index];
				System.GC.KeepAlive(this);
				return result;
			}
			System.GC.KeepAlive(this);
			return null;
		}
		public int GetNumberOfChildren()
		{
			if (mChildren == null)
			{
				return 0;
			}
			var result = mChildren.Count;
			System.GC.KeepAlive(this);
			return result;
		}
    }
}
