/*
 * Represents an immutable syntax-tree node for an object view clause with four members: a keyword
 * (Of), a type name, a required choice between OraObjViewClauseWithObject and
 * OraObjViewClauseUnder, and optional constraint options. The internal constructors validate the
 * three required members and chain to protected constructors that only assign fields. The error
 * constructors keep just location or text. GetSlot exposes the members in declaration order. Copy,
 * Replace and the Builder all create nodes through OraEmit.Instance, and the Serializer
 * round-trips the four members in a fixed order. The Builder has no field for Of. Copy always
 * keeps this.Of, and the fresh-node path asks factory.ObjectViewClause for a clause without
 * passing a keyword.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast;

public class OraObjectViewClause :
    OraCompound
{
    public const string NodeName = "ObjectViewClause";

    private const long uniqueKey = 639276723779086561L;

    /// <summary>
    ///  of SqlKeyword
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Of;

    /// <summary>
    ///  typeName SqlName
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlName TypeName;

    /// <summary>
    ///  objViewClauseOptions Choice&lt;OraObjViewClauseWithObject,OraObjViewClauseUnder&gt;
    /// </summary>
    public readonly Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> ObjViewClauseOptions;

    /// <summary>
    ///  objViewClauseConstraintOptions Option&lt;OraObjViewClauseConstraintOptions&gt;
    /// </summary>
    public readonly Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions> ObjViewClauseConstraintOptions;

    /// <summary>
    /// Validates, then stores through the non-validating overload. The Option member is not
    /// checked, so it may hold no value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraObjectViewClause(
        Miberia.AnsiSql.AST.SqlKeyword of,
        Miberia.AnsiSql.AST.SqlName typeName,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions,
        Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions)
        : this(MemberValidation(of, typeName, objViewClauseOptions) ? of : null, typeName, objViewClauseOptions, objViewClauseConstraintOptions, 0)
    {
    }

    /// <summary>
    /// Checks Of, then TypeName, then the choice, and throws for the first one missing. For
    /// example, if both Of and TypeName are null, the exception names Of.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [MemberNotNullWhen(true, nameof(Of), nameof(TypeName), nameof(ObjViewClauseOptions))]
    private static bool MemberValidation(
        Miberia.AnsiSql.AST.SqlKeyword of,
        Miberia.AnsiSql.AST.SqlName typeName,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions)
    {
        if (of is null)
            throw new ArgumentNullException(nameof(Of), $"{nameof(OraObjectViewClause)} must not contain null members.");
        if (typeName is null)
            throw new ArgumentNullException(nameof(TypeName), $"{nameof(OraObjectViewClause)} must not contain null members.");
        if (objViewClauseOptions.Value is null)
            throw new ArgumentNullException(nameof(ObjViewClauseOptions), $"{nameof(OraObjectViewClause)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns all four members without checks; the Serializer uses it, and the trailing int only
    /// separates it from the internal overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraObjectViewClause(
        Miberia.AnsiSql.AST.SqlKeyword of,
        Miberia.AnsiSql.AST.SqlName typeName,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions,
        Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions,
        int __filler)
        : base(0)
    {
        this.Of = of;
        this.TypeName = typeName;
        this.ObjViewClauseOptions = objViewClauseOptions;
        this.ObjViewClauseConstraintOptions = objViewClauseConstraintOptions;
    }

    [ExcludeFromCodeCoverage]
    internal OraObjectViewClause(
        Miberia.AnsiSql.AST.SqlKeyword of,
        Miberia.AnsiSql.AST.SqlName typeName,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions,
        Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions,
        ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(of, typeName, objViewClauseOptions) ? of : null, typeName, objViewClauseOptions, objViewClauseConstraintOptions)
    {
    }

    /// <summary>
    /// Stores the members along with location; base receives false, so the node is not marked as an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraObjectViewClause(
        ref Zenletia.Common.AST.LocationInfo locationInfo,
        Miberia.AnsiSql.AST.SqlKeyword of,
        Miberia.AnsiSql.AST.SqlName typeName,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions,
        Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions)
    
    :
        base(ref locationInfo, false)
    {
        this.Of = of;
        this.TypeName = typeName;
        this.ObjViewClauseOptions = objViewClauseOptions;
        this.ObjViewClauseConstraintOptions = objViewClauseConstraintOptions;
    }

    /// <summary>
    /// Error or text constructors from here on leave all four members at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraObjectViewClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraObjectViewClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraObjectViewClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraObjectViewClause(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ObjectViewClause; } }


    /// <summary>
    /// Slots 0 and 1 hold the node references. Slot 2 holds the choice's active alternative, and
    /// slot 3 holds the option, which may be empty. Any index from 4 up throws, matching SlotCount
    /// 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Of)
            ,
            1 => slot.Fill(TypeName)
            ,
            2 => ObjViewClauseOptions.Fill(ref slot)
            ,
            3 => ObjViewClauseConstraintOptions.Fill(ref slot)
                ,
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    /// <summary>
    /// Created on first access to Factory and cached.
    /// </summary>
    private static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<OraObjectViewClause, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Of is never replaced. A null typeName keeps the current name, and a choice with Kind
    /// Undefined keeps the current choice. A null constraint-options argument keeps the current
    /// one, but any non-null Option replaces it, even one holding no value. For example,
    /// Copy(typeName: n) changes only the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraObjectViewClause Copy(
        Miberia.AnsiSql.AST.SqlName typeName = null,
        Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions = default,
        Option<OraObjViewClauseConstraintOptions>? objViewClauseConstraintOptions = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = OraEmit.Instance.CreateObjectViewClause(
            this.Of,
            typeName ?? this.TypeName,
            objViewClauseOptions.Kind != ChoiceKind.Undefined ? objViewClauseOptions : this.ObjViewClauseOptions,
            objViewClauseConstraintOptions ?? this.ObjViewClauseConstraintOptions);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Unlike Copy, Replace also runs Of through the context, so a replacer can swap the
        // keyword node.
        return OraEmit.Instance.CreateObjectViewClause(ctx.Apply(this.Of), ctx.Apply(this.TypeName), ctx.Apply(this.ObjViewClauseOptions), ctx.Apply(this.ObjViewClauseConstraintOptions));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<OraObjectViewClause, OraObjectViewClause.Builder>
    {
        protected override OraObjectViewClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new OraObjectViewClause(ref location);
        }

        protected override OraObjectViewClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new OraObjectViewClause(text);
        }

        public override OraObjectViewClause.Builder CreateBuilder(OraObjectViewClause node)
        {
            return new OraObjectViewClause.Builder(node);
        }
    }

    /// <summary>
    /// CreateObject must read in the same order WriteChildren writes: keyword, name, choice,
    /// option. The casts assume the stream holds those node types at those positions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraObjectViewClause>
    {
        public override long Key => OraObjectViewClause.uniqueKey;

        protected override void WriteChildren(OraObjectViewClause node, SerializerContext ctx)
        {
            ctx.Write(node.Of);
            ctx.Write(node.TypeName);
            node.ObjViewClauseOptions.Serialize(ctx);
            node.ObjViewClauseConstraintOptions.Serialize(ctx);
        }

        protected override OraObjectViewClause CreateObject(SerializerContext ctx)
        {
            return new OraObjectViewClause(
                (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder>.Read(ctx),
                Zenletia.Common.AST.Option<OraObjViewClauseConstraintOptions>.Read(ctx),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraObjectViewClause>
    {
        #region Members Declaration

        /// <summary>
        /// The Member wrappers can hold either a node value or a nested builder; the choice is kept
        /// as a plain value with its own lazy builder.
        /// </summary>
        private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> typeName;

        private Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions;

        private BaseBuilder.Member<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions;

        #endregion

        /// <summary>
        /// Constraint options are copied only when the origin has them, leaving the member empty
        /// otherwise.
        /// </summary>
        public Builder(OraObjectViewClause origin = null)
            : base(origin)
        {
            if (origin is object)
            {
                this.typeName.Value = origin.TypeName;
                this.objViewClauseOptions = origin.ObjViewClauseOptions;
                if (origin.ObjViewClauseConstraintOptions.HasValue)
                {
                    this.objViewClauseConstraintOptions.Value = origin.ObjViewClauseConstraintOptions.Value;
                }
            }
        }

        public override int TypeId { get { return OraConstants.ObjectViewClause; } }

        public global::Miberia.AnsiSql.AST.SqlName TypeName
        {
            get => this.typeName.Value;
            // Null is rejected whether or not there is an origin, unlike ObjViewClauseOptions,
            // which accepts an empty choice when editing an existing node.
            set => this.typeName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeName value can't be null."), this);
        }
        /// <summary>
        /// Returns a nested builder for the name, created through the given factory and stored in
        /// the typeName member.
        /// </summary>
        public TBuilder GetTypeNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: global::Miberia.AnsiSql.AST.SqlName where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => this.GetBuilder(factory, ref this.typeName);
        public void SetTypeNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName => this.typeName.SetBuilder(builder, this);
        /// <summary>
        /// The proxy reaches the typeName field by reference through Accessors.TypeName.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetTypeNameSlot() => CreateMemberProxy<OraObjectViewClause.Builder, global::Miberia.AnsiSql.AST.SqlName>(this, Accessors.TypeName);

        #region "ObjViewClauseOptions" builders

        /// <summary>
        /// Created lazily from the current choice and cleared whenever ObjViewClauseOptions is set.
        /// </summary>
        private Zenletia.Common.AST.ChoiceBuilder<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptionsBuilder;

        public Zenletia.Common.AST.ChoiceBuilder<OraObjViewClauseWithObject, OraObjViewClauseUnder> ObjViewClauseOptionsBuilder => 
            this.objViewClauseOptionsBuilder ??= this.CreateChoiceBuilder(this.objViewClauseOptions);

        public Zenletia.Common.AST.Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> ObjViewClauseOptions
        {
            get => this.objViewClauseOptions;
            set
            {
                // Empty choices are refused only for new nodes; with an origin, Copy treats an
                // undefined kind as "keep the origin's choice".
                if (this.Origin is null && value.Value is null)
                    throw new ArgumentNullException(nameof(value), "ObjViewClauseOptions value can't be null.");

                this.objViewClauseOptions = value;
                this.SetModified();
                this.objViewClauseOptionsBuilder = null;
            }
        }

        #endregion

        public OraObjViewClauseConstraintOptions ObjViewClauseConstraintOptions
        {
            get => this.objViewClauseConstraintOptions.Value;
            // Null is accepted here, since the member is optional.
            set => this.objViewClauseConstraintOptions.SetValue(value, this);
        }
        public TBuilder GetObjViewClauseConstraintOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: OraObjViewClauseConstraintOptions where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => this.GetBuilder(factory, ref this.objViewClauseConstraintOptions);
        /// <summary>
        /// Convenience overload that uses the node's own Factory for the nested builder.
        /// </summary>
        public OraObjViewClauseConstraintOptions.Builder GetObjViewClauseConstraintOptionsBuilder() => this.GetObjViewClauseConstraintOptionsBuilder<OraObjViewClauseConstraintOptions, OraObjViewClauseConstraintOptions.Builder>(OraObjViewClauseConstraintOptions.Factory);
        public void SetObjViewClauseConstraintOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: OraObjViewClauseConstraintOptions => this.objViewClauseConstraintOptions.SetBuilder(builder, this);
        public Zenletia.Common.AST.MemberProxy<OraObjViewClauseConstraintOptions> GetObjViewClauseConstraintOptionsSlot() => CreateMemberProxy<OraObjectViewClause.Builder, OraObjViewClauseConstraintOptions>(this, Accessors.ObjViewClauseConstraintOptions);

        /// <summary>
        /// In both paths a pending nested builder wins over the stored value for the choice and the
        /// constraint options.
        /// </summary>
        protected override OraObjectViewClause BuildImpl()
        {
            if (this.Origin is not null)
            {
                var origin = this.Origin;
                var tmp_typeName = this.typeName.GetValue();
                objViewClauseOptions = this.objViewClauseOptionsBuilder?.Build() ?? objViewClauseOptions;
                // Option.New always gives Copy a non-null Option, so the origin's constraint
                // options are replaced by whatever the builder holds, which is the origin's own
                // value unless it was changed.
                return origin.Copy(tmp_typeName, this.ObjViewClauseOptions, Zenletia.Common.AST.Option.New(this.objViewClauseConstraintOptions.Builder?.Build() ?? this.objViewClauseConstraintOptions.Value), this.CopyTrackerToken);
            }
            try
            {
                var factory = OraEmit.Instance;
                var tmp_typeName = this.typeName.GetValue();
                objViewClauseOptions = this.objViewClauseOptionsBuilder?.Build() ?? objViewClauseOptions;
                // This path also passes the builder's Comments, which the origin path does not.
                // Missing required members surface as ArgumentNullException and are rethrown as a
                // missing-member error.
                return factory.ObjectViewClause(tmp_typeName, this.ObjViewClauseOptions, this.objViewClauseConstraintOptions.Builder?.Build() ?? this.objViewClauseConstraintOptions.Value, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
        /// <summary>
        /// Static ref-returning lambdas give CreateMemberProxy direct access to the builder's
        /// private Member fields.
        /// </summary>
        static class Accessors
        {
            public static readonly BaseBuilder.MemberAccessor<global::Miberia.AnsiSql.AST.SqlName, OraObjectViewClause.Builder> TypeName = new(static (OraObjectViewClause.Builder builder) => ref builder.typeName);
            public static readonly BaseBuilder.MemberAccessor<OraObjViewClauseConstraintOptions, OraObjectViewClause.Builder> ObjViewClauseConstraintOptions = new(static (OraObjectViewClause.Builder builder) => ref builder.objViewClauseConstraintOptions);
        }
    }
}
