/*
 * Checks by reflection that the tom interfaces declare the Text Object Model IIDs and DispIds and
 * are IDispatch-based, without creating any COM object. DispIdOf reads the DispIdAttribute of one
 * named member. The single test compares GUIDs and selected DispIds with fixed values, checks that
 * ITextSelection derives from ITextRange, and checks the InterfaceType of all four interfaces.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using tom;
using Xunit;

namespace MelraVex.Prototype.Tests
{
    /// <summary>
    /// The interfaces can't be called under Mono; their IIDs and DispIds are checked against the
    /// system's tom.h, and that calls go through IDispatch by those DispIds.
    /// </summary>
    public class TomTests
    {
        private static int DispIdOf(Type type, string name)
        {
            // DeclaredOnly skips inherited members, so a name must be declared on that interface
            // itself; an undeclared name leaves the array empty and [0] throws, failing the test.
            MemberInfo member = type.GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)[0];
            // A member without DispIdAttribute yields null here, so the test fails with a
            // NullReferenceException.
            return member.GetCustomAttribute<DispIdAttribute>().Value;
        }

        [Fact]
        public void InterfacesCarryTheTextObjectModelIds()
        {
            // Guid.ToString gives lowercase hex without braces, so ToUpper makes it match these
            // literals.
            Assert.Equal("8CC497C0-A1DF-11CE-8098-00AA0047BE5D", typeof(ITextDocument).GUID.ToString().ToUpper());
            Assert.Equal("8CC497C1-A1DF-11CE-8098-00AA0047BE5D", typeof(ITextSelection).GUID.ToString().ToUpper());
            Assert.Equal("8CC497C2-A1DF-11CE-8098-00AA0047BE5D", typeof(ITextRange).GUID.ToString().ToUpper());
            Assert.Equal("8CC497C3-A1DF-11CE-8098-00AA0047BE5D", typeof(ITextFont).GUID.ToString().ToUpper());
            Assert.Equal(0, DispIdOf(typeof(ITextDocument), "Name"));
            Assert.Equal(1, DispIdOf(typeof(ITextDocument), "Selection"));
            Assert.Equal(15, DispIdOf(typeof(ITextDocument), "Range"));
            Assert.Equal(0, DispIdOf(typeof(ITextRange), "Text"));
            // ITextSelection must redeclare Text with DispId 0, because DispIdOf ignores the copy
            // inherited from ITextRange.
            Assert.Equal(0, DispIdOf(typeof(ITextSelection), "Text"));
            Assert.Equal(518, DispIdOf(typeof(ITextSelection), "Font"));
            Assert.Equal(0, DispIdOf(typeof(ITextFont), "Duplicate"));
            Assert.Equal(805, DispIdOf(typeof(ITextFont), "Subscript"));
            Assert.Equal(806, DispIdOf(typeof(ITextFont), "Superscript"));
            Assert.Contains(typeof(ITextRange), typeof(ITextSelection).GetInterfaces());
            foreach (Type type in new[] { typeof(ITextDocument), typeof(ITextSelection), typeof(ITextRange), typeof(ITextFont) })
                Assert.Equal(ComInterfaceType.InterfaceIsIDispatch, type.GetCustomAttribute<InterfaceTypeAttribute>().Value);
        }
    }
}
