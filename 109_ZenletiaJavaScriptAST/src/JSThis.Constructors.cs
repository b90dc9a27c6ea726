// Added: the constructors of JSThis, which its other half (JSThis.cs: serializer, JSEmit.CreateThis) calls
// but the first commit does not hold; written in the generated form of the other node classes.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
    public partial class JSThis
    {
        [ExcludeFromCodeCoverage]
        internal JSThis(JSKeyword @this) : this(MemberValidation(@this) ? @this : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal JSThis(JSKeyword @this, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@this) ? @this : default) { }

        [ExcludeFromCodeCoverage]
        protected JSThis(JSKeyword @this, int __filler) : base(0)
        {
            This = @this;
        }

        [ExcludeFromCodeCoverage]
        protected JSThis(ref LocationInfo locationInfo, JSKeyword @this) : base(ref locationInfo, false)
        {
            This = @this;
        }
    }
}
