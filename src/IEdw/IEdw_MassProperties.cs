using System;
using System.Runtime.InteropServices;
namespace IEdw
{
    /// <summary>
    /// Contract for reading the mass properties of a document.
    /// </summary>
    public interface IEdw_MassProperties
    {
        /********** Properties ***********/

        bool HasMassProperties { [return: MarshalAs(UnmanagedType.U1)] get; } // If the Doc has Mass Properties or not
        int GetLengthUnit {get;}
        int GetDecimalPlaces {get;}

        void MassProperties();
        /// <summary>
        /// Both arguments are raw ints choosing the property and the unit; the result comes back as
        /// text.
        /// </summary>
        String GetMassProperties(int massprop, int unit);
    }
}
