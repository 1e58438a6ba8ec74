using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the command manager of a document. It has no members of its own: the
    /// implementation only keeps an event subscription on the document until it is disconnected.
    /// </summary>
    public interface IEdw_CommandMgr
    {
    }
}
