/*
 * Checks the reflection lookups over the data library: the listed types and namespaces, finding a
 * type only by its full name, and creating objects or arrays from a type name.
 */
using System;
using System.Linq;
using InfoSvc.Data;
using InfoSvc.Data.WPP;
using Xunit;

namespace Tests
{
    public class AssemblyDataTests
    {
        [Fact]
        public void TypesAndNamespacesListTheLibrary()
        {
            Assert.Contains(typeof(Order), AssemblyData.Types);
            Assert.Contains(typeof(InfoSvc.Data.DUHM.Room), AssemblyData.Types);

            string[] namespaces = AssemblyData.Namespaces;
            // A namespace listed twice would make the distinct count smaller than the length.
            Assert.Equal(namespaces.Distinct().Count(), namespaces.Length);
            Assert.Equal(new[] { "InfoSvc.Data", "InfoSvc.Data.DUHM", "InfoSvc.Data.WPP" }, namespaces.OrderBy(n => n));
        }

        [Fact]
        public void FindsATypeByItsFullNameOnly()
        {
            Assert.Equal(typeof(Package), AssemblyData.GetType("InfoSvc.Data.WPP.Package"));
            // A bare class name finds nothing, so callers must pass the namespace too.
            Assert.Null(AssemblyData.GetType("Package"));
        }

        [Fact]
        public void CreatesAnInstanceByName()
        {
            Assert.IsType<Role>(AssemblyData.CreateInstance("InfoSvc.Data.Role"));
            // An unknown name gives null, while a known type that cannot be constructed this way
            // throws instead.
            Assert.Null(AssemblyData.CreateInstance("InfoSvc.Data.Nothing"));
            Assert.Throws<MissingMethodException>(() => AssemblyData.CreateInstance("InfoSvc.Data.ServiceClass"));
        }

        [Fact]
        public void CreatesAnArrayByItsTypeName()
        {
            Array roles = AssemblyData.CreateInstance("InfoSvc.Data.Role[]", 3);
            Assert.IsType<Role[]>(roles);
            Assert.Equal(3, roles.Length);

            // For arrays, an unknown element type and the one-letter name "R" both throw rather
            // than giving null.
            Assert.Throws<ArgumentNullException>(() => AssemblyData.CreateInstance("InfoSvc.Data.Nothing[]", 3));
            Assert.Throws<ArgumentOutOfRangeException>(() => AssemblyData.CreateInstance("R", 3));
        }
    }
}
