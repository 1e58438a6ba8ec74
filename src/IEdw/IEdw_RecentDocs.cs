/*
 * Declares a recent-documents list of path strings with add and remove calls.
 */
using System.Collections.Generic;
namespace IEdw
{
    public interface IEdw_RecentDocs
    {
        List<string> RecentDocuments { get; }
        void RemoveFileFromList(string fileToRemove);
        void AddFileToTheList(string fileToAdd);
    }
}
