using IEdw;
using System.Collections.Generic;

/// <summary>
/// Holds the recent document paths as a list of strings.
/// </summary>
internal class Edw_RecentDocs: IEdw.IEdw_RecentDocs
{
    private List<string> mRecentDocumentList = new List<string>();

    public virtual List<string> RecentDocuments => mRecentDocumentList;

    /// <summary>
    /// A file that is not in the list leaves it as it was.
    /// </summary>
    public virtual void RemoveFileFromList(string fileToRemove)
    {
        mRecentDocumentList.Remove(fileToRemove);
    }

    /// <summary>
    /// The file goes to the top of the list; one already in it moves there.
    /// </summary>
    public virtual void AddFileToTheList(string fileToAdd)
    {
        mRecentDocumentList.Remove(fileToAdd);
        mRecentDocumentList.Insert(0, fileToAdd);
    }

}
