/*
 * Defines two syntax-tree node types built the same way: a separator node holding a choice between
 * a punctuator and a dedicated keyword, and a value-function expression holding a single keyword.
 * Each validates its members in its internal constructors and assigns them in protected
 * constructors, which its Serializer also calls. Each exposes its children through GetSlot and
 * SlotCount and creates copies and replacements through TdEmit.Instance. Both take their language
 * services and a static init token from TdLanguageServices, and every instance constructor reads
 * that token. Each has a nested Builder that either copies an origin node or asks TdEmit for a
 * fresh one, turning ArgumentNullException into a missing-member error.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    ///<pattern>
    ///^^^^^^<EOL>
    ///`Separator`:
    /// Choice :
    ///     * `SqlPunctuator`
    ///     * `[TD]SubstrFunctionSeparatorKeyword`
    ///     <EOL>
    ///</pattern>
    public class TdSubstrFunctionSeparator : SqlCompound, IT12DataAst
    {
        /// <summary>
        /// The node's only slot. Validated constructors reject a choice whose Value is null, while
        /// error nodes leave this at its default.
        /// </summary>
        public readonly Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> Separator;

public const string NodeName = "SubstrFunctionSeparator";

/// <summary>
/// The choice is checked by the value it holds, not by the struct itself. An empty value throws
/// ArgumentNullException named "Separator"; otherwise it returns true so it can sit in a
/// constructor initializer.
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator)
{
	string param = separator.Value == null ? "Separator" : null;
	if (param != null)
	{
		throw new ArgumentNullException(param, "TdSubstrFunctionSeparator must not contain null members." );
	}	return true;
}

/// <summary>
/// Validation throws rather than returning false, so `default` is never actually chosen. The
/// trailing 0 picks the assigning overload.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdSubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator) : this(MemberValidation(separator) ? separator : default, 0) { }

[ExcludeFromCodeCoverage]
internal TdSubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(separator) ? separator : default) { }

/// <summary>
/// The int parameter only separates this overload from the validating one. The Serializer calls it,
/// skipping the null check.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdSubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator, int __filler)
	: base(0)
{
	// Reads the static InitToken, which the static constructor copies from
	// TdLanguageServices.InitToken. Every constructor of this class does the same.
	var _ = InitToken;
	Separator = separator;
}

[ExcludeFromCodeCoverage]
protected TdSubstrFunctionSeparator(ref LocationInfo locationInfo, Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator)
	: base(ref locationInfo, false)
{
	var _ = InitToken;
	Separator = separator;
}

/// <summary>
/// Assigns no member; isError decides whether the node counts as an error.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdSubstrFunctionSeparator(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
{
	var _ = InitToken;
}

/// <summary>
/// Used by NodeFactory for error nodes built from raw text; Separator stays at its default.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdSubstrFunctionSeparator(Sequence<PlainAtom> text)
	: base(text)
{
	var _ = InitToken;
}

/// <summary>
/// Always an error node with Separator left at its default.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdSubstrFunctionSeparator(ref LocationInfo locationInfo)
	: base(ref locationInfo, isError: true)
{
	var _ = InitToken;
}

[ExcludeFromCodeCoverage]
protected TdSubstrFunctionSeparator(PlainAtom node)
	: base(node)
{
	var _ = InitToken;
}


        
[ExcludeFromCodeCoverage]
protected override int AstType
{
	get { return TdConstants.SubstrFunctionSeparator; }
}
/// <summary>
/// Only index 0 is valid. The Choice fills the slot itself, so whichever alternative it holds
/// becomes the child.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	switch (index)
	{
	case 0: return Separator.Fill(ref slot);
	default: throw new ArgumentException("Index out of bounds");
	}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount
{
	get { return 1; }
}

/// <summary>
/// Created on the first read of Factory and reused afterwards.
/// </summary>
private static NodeFactory factory = null;
	[ExcludeFromCodeCoverage]
	public static Factory<TdSubstrFunctionSeparator, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdSubstrFunctionSeparator, Builder>
	{
		protected override TdSubstrFunctionSeparator CreateErrorNode(ref LocationInfo location)
		{
			return new TdSubstrFunctionSeparator(ref location);
		}
		protected override TdSubstrFunctionSeparator CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdSubstrFunctionSeparator(text);
		}
		public override Builder CreateBuilder(TdSubstrFunctionSeparator node)
		{
			return new Builder(node);
		}
	}
/// <summary>
/// Creates a new instance of TdSubstrFunctionSeparator, copying the values of this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdSubstrFunctionSeparator Copy(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator = default(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
{
	// A choice of kind None, which is what the default argument gives, keeps the current
	// separator; any other choice replaces it.
	TdSubstrFunctionSeparator node = TdEmit.Instance.CreateSubstrFunctionSeparator(separator.Kind == ChoiceKind.None ? Separator : separator);
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Applies the replacer context to the choice and emits a new node rather than changing this
    // one.
    return TdEmit.Instance.CreateSubstrFunctionSeparator(
    	ctx.Apply(Separator)
    );
}


        /// <summary>
		/// Serializer helper for TdSubstrFunctionSeparator.
		/// </summary>
        [ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdSubstrFunctionSeparator>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Only the choice is written. CreateObject reads it back with Choice.Read and the
            /// non-validating constructor.
            /// </summary>
            protected override void WriteChildren(TdSubstrFunctionSeparator node, SerializerContext ctx)
            {
                node.Separator.Serialize(ctx);
            }

            protected override TdSubstrFunctionSeparator CreateObject(SerializerContext ctx)
            {
                return new TdSubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword>.Read(ctx), 0); 
            }
        }
        /// <summary>
        /// Returned by Serializer.Key; each node type in this file has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723623596329L;

/// <summary>
/// Both node types in this file report the same TdLanguageServices instance.
/// </summary>
[ExcludeFromCodeCoverage]
public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

/// <summary>
/// Assigned once in the static constructor and only read afterwards by the instance constructors.
/// </summary>
private static readonly Nil InitToken;
		static TdSubstrFunctionSeparator()
        {
            InitToken = TdLanguageServices.InitToken;
        }


        /// <summary>
        /// TdSubstrFunctionSeparator nodes builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdSubstrFunctionSeparator>
        {
            /// <summary>
            /// Holds the choice as last set, as taken from the origin, or as last produced by
            /// separatorBuilder.
            /// </summary>
            private Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator;
            private ChoiceBuilder<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separatorBuilder; 

            public Builder(TdSubstrFunctionSeparator origin = null) : base(origin)
            {
                if (origin != null)
                {
                    separator = origin.Separator;
                }
            }
            public override int TypeId { get { return TdConstants.SubstrFunctionSeparator; } }

            public ChoiceBuilder<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> SeparatorBuilder
            {
                get
                {
                    // Lazily wraps the current separator. Once it exists, BuildImpl builds from it
                    // and writes the result back into separator.
                    return separatorBuilder ?? (separatorBuilder = CreateChoiceBuilder<SqlPunctuator, TdSubstrFunctionSeparatorKeyword>(separator));
                }
            }
            
            public Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> Separator
            {
                get
                {
                    return separator;
                }
                set
                {
                    // An empty choice is rejected only when there is no origin. With an origin the
                    // value is stored as given and later handed to Copy.
                    if(Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Separator value can't be null.");
                    }
                    this.separator = value;
                    SetModified();
                    // Discards any pending choice builder, so the value just assigned is what
                    // BuildImpl uses.
                    separatorBuilder = null;
                }
            }
            protected override TdSubstrFunctionSeparator BuildImpl()
            {
                if (Origin != null)
                {
                    var source = Origin;
                    // The assignment inside the argument stores the built choice back in
                    // separator, so a later read of Separator returns it.
                    return source.Copy(
                        separator: separatorBuilder != null ? separator = separatorBuilder.Build() : separator,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    // The same write-back happens here. Only the separator is passed, and an
                    // ArgumentNullException is rethrown through GetMissingMemberException.
                    return TdEmit.Instance.SubstrFunctionSeparator(
                    	separatorBuilder != null ? separator = separatorBuilder.Build() : separator);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }    
    /// <summary>
    /// Expression node made of one keyword, tagged for assessment as grammar element "USER" in the
    /// "Functions &amp; Expressions" category. Besides that keyword it has no members, so its
    /// Builder can only copy an origin or emit a fresh node.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Functions & Expressions", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("USER", true, false)]
public class TdUserValueFunction : SqlStringValueFunctionExpr, IT12DataAst
{
    /// <summary>
    /// The only slot. The validating constructors keep it non-null, and error nodes leave it
    /// unassigned.
    /// </summary>
    public readonly SqlKeyword User;

public const string NodeName = "UserValueFunction";

        /// <summary>
        /// Reported as Primary because the node is a single keyword with no operands to group.
        /// </summary>
        protected override Precedence Precedence { get { return (Precedence.Primary); } }

/// <summary>
/// Validation throws or returns true, so `user` always passes through. The 0 selects the assigning
/// overload.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdUserValueFunction(SqlKeyword user)
	: this(MemberValidation(user) ? user : null, 0)
{

}
/// <summary>
/// Throws ArgumentNullException named "User" for a null keyword; otherwise it returns true for use
/// in an initializer.
/// </summary>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword user)
{
	string param = user == null ? "User" : null;
	if (param != null)
	{
		throw new ArgumentNullException(param, "TdUserValueFunction must not contain null members." );
	}	return true;
}

/// <summary>
/// The int parameter only distinguishes this overload. The Serializer calls it, so no null check
/// runs here.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdUserValueFunction(SqlKeyword user, int __filler)
	: base(0)
{
	// Reads InitToken like every constructor of this class; the static constructor sets it from
	// TdLanguageServices.
	var _ = InitToken;
	User = user;
}

[ExcludeFromCodeCoverage]
internal TdUserValueFunction(SqlKeyword user, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(user) ? user : null)
{

}
[ExcludeFromCodeCoverage]
protected TdUserValueFunction(ref LocationInfo locationInfo, SqlKeyword user)
	: base(ref locationInfo, false)
{
	var _ = InitToken;
	User = user;
}

[ExcludeFromCodeCoverage]
protected TdUserValueFunction(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
{
	var _ = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdUserValueFunction(Sequence<PlainAtom> text)
	: base(text)
{
	var _ = InitToken;
}

[ExcludeFromCodeCoverage]
protected internal TdUserValueFunction(ref LocationInfo locationInfo)
	: base(ref locationInfo, isError: true)
{
	var _ = InitToken;
}

[ExcludeFromCodeCoverage]
protected TdUserValueFunction(PlainAtom node)
	: base(node)
{
	var _ = InitToken;
}


        
[ExcludeFromCodeCoverage]
protected override int AstType
{
	get { return TdConstants.UserValueFunction; }
}
/// <summary>
/// Only index 0 is valid, filled with the keyword; any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
	switch (index)
	{
	case 0: return slot.Fill(User);
	default: throw new ArgumentException("Index out of bounds");
	}
}

[ExcludeFromCodeCoverage]
protected override int SlotCount
{
	get { return 1; }
}

private static NodeFactory factory = null;
	[ExcludeFromCodeCoverage]
	public static Factory<TdUserValueFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdUserValueFunction, Builder>
	{
		protected override TdUserValueFunction CreateErrorNode(ref LocationInfo location)
		{
			return new TdUserValueFunction(ref location);
		}
		protected override TdUserValueFunction CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdUserValueFunction(text);
		}
		public override Builder CreateBuilder(TdUserValueFunction node)
		{
			return new Builder(node);
		}
	}
/// <summary>
/// Creates a new instance of TdUserValueFunction, copying the values of this instance.
/// </summary>
[ExcludeFromCodeCoverage]
public TdUserValueFunction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
{
	// There are no member parameters to override, so the copy always reuses User.
	TdUserValueFunction node = TdEmit.Instance.CreateUserValueFunction(User);
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    // Applies the replacer context to the keyword and emits a new node.
    return TdEmit.Instance.CreateUserValueFunction(
    	ctx.Apply(User)
    );
}


        /// <summary>
		/// Serializer helper for TdUserValueFunction.
		/// </summary>
        [ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdUserValueFunction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes only the keyword, which CreateObject reads back and casts to SqlKeyword.
            /// </summary>
            protected override void WriteChildren(TdUserValueFunction node, SerializerContext ctx)
            {
                ctx.Write(node.User);
            }

            protected override TdUserValueFunction CreateObject(SerializerContext ctx)
            {
                return new TdUserValueFunction((SqlKeyword)ctx.Read(), 0); 
            }
        }
        private const long uniqueKey = 639276723623597274L;

[ExcludeFromCodeCoverage]
public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

private static readonly Nil InitToken;
		static TdUserValueFunction()
        {
            InitToken = TdLanguageServices.InitToken;
        }


        /// <summary>
        /// TdUserValueFunction nodes builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdUserValueFunction>
        {
            /// <summary>
            /// Keeps no member state; the keyword comes either from the origin or from TdEmit.
            /// </summary>
            public Builder(TdUserValueFunction origin = null) : base(origin)
            {
            }
            public override int TypeId { get { return TdConstants.UserValueFunction; } }
    
            protected override TdUserValueFunction BuildImpl()
            {
                if (Origin != null)
                {
                    var source = Origin;
                    return source.Copy(
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try
                {
                    // Only Comments is passed. An ArgumentNullException from the emitter is
                    // rethrown through GetMissingMemberException.
                    return TdEmit.Instance.UserValueFunction(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
