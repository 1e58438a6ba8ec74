using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the configurations of a document.
    /// </summary>
    public interface IEdw_ConfigMgr
    {
        /// <summary>
        /// Refilled on every read; the same list object comes back each time.
        /// </summary>
        List<IEdw_Config> Configs { get; }
        List<System.Drawing.Image> ConfigImages { get; }
        IEdw_Config WrapID(Int64 ID);
        void UnsetConditionsForAllAnnotations();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsConfigAllowed();

        event ActiveConfigChanged OnActiveConfigChanged;


        public delegate void ActiveConfigChanged();
    }
}
