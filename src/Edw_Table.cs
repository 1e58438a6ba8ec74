using System;
using StlInternals;

using EModelViewOwn;

using IEdw;
using WTL;

/******************************************************/
/*                                                    */
/*                       C++/CLI                      */
/*                                                    */
/******************************************************/


///////////////////////////////////////////////////////
//                      P R I V A T E                //
///////////////////////////////////////////////////////

#pragma warning disable CA1711
    // Disable Warning CA1711 : Microsoft.Naming : Identifiers should not have incorrect suffix
#pragma warning restore CA1711

#pragma warning disable CA1707

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Int32'.

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Double'.

#pragma warning restore CA1720
#pragma warning restore CA1720

#pragma warning disable CA1032
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to Table's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_Table : IEdw_Table
    {
        /// <summary>
        /// Borrowed native table; this wrapper does not free it.
        /// </summary>
        private unsafe EModelViewOwn.EScnTable* mTable = null;


        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        /// <param name="table"></param>
        public unsafe Edw_Table(EModelViewOwn.EScnTable* table)
        {
            // Stored without a null check.
            mTable = table;
        }

        public virtual unsafe String Name
        {
            get
            {
                String tableName = Module1.ConvertNativeString(mTable->GetName());
                GC.KeepAlive(this);
                return tableName;
            }
        }

        public virtual unsafe Int64 ID
        {
            get
            {
                // Unlike other wrappers, the ID is the database primary key of the table's entity,
                // not the pointer, so it is not tied to the pointer's address.
                Int64 tablePK = ((EModelViewOwn.EScnSegment*)mTable)->GetDbEntity()->GetPK();
    		    // Keeps the wrapper alive until the native lookups finish.
    		    GC.KeepAlive(this);
			    return tablePK;
            }
        }

        public virtual unsafe System.Boolean Visibility
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Reads visibility from the native table on every call; nothing is cached.
                bool instanceIsVisible = mTable->IsVisible();
                GC.KeepAlive(this);
                return instanceIsVisible;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // The new visibility goes straight to the native table.
                mTable->SetVisibility(value);
    		    // Keeps the wrapper alive through the native setter.
    		    GC.KeepAlive(this);
            }
        }

    }
