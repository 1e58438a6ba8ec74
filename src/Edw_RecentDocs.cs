using IEdw;
using System.Collections.Generic;

/// <summary>
/// Holds the recent document paths as a list of strings.
/// </summary>
internal class Edw_RecentDocs: IEdw.IEdw_RecentDocs
{
    private List<string> mRecentDocumentList;

}
