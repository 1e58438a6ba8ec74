/*
 * Marker types: an empty class and two same-named assembly attributes in separate namespaces,
 * whose constructors ignore their string. AllowMultiple lets an assembly carry several of each
 * attribute.
 */
using System;


#nullable enable

namespace vc.cppcli.modopts
{
    internal class IsChar8_t { }
}

namespace vc.cppcli.attributes.be
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string str) {}
    }
}


namespace vc.cppcli.attributes.bv
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string str) {}
    }
}
