/*
 * Holds lists of sky and floor names; both start null.
 */
using System.Collections.Generic;

namespace IEdw
{
	public class IEdw_Info
	{
		public List<string> Skies;
		public List<string> Floors;
	}
}
