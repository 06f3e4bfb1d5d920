// Stand-in for the attribute of the older Unity container (namespace Microsoft.Practices.Unity),
// which NuGet no longer serves: it only marks the properties that Global.asax fills from the
// Unity 5 container before a page runs.
using System;

namespace Microsoft.Practices.Unity
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DependencyAttribute : Attribute
    {
    }
}
