/*
 * Wraps a PgSetResetExpression as the ALTER VIEW option node for setting or resetting view
 * properties, with that expression as its only child. Validating constructors throw
 * ArgumentNullException for a null child. The serializer's constructor stores what it reads
 * without checking. Error constructors built from a location or text never assign the child. The
 * serializer and the slot accessors expose exactly that one member, and Copy and Replace produce
 * new nodes through PgEmit. The Builder keeps the child as a value or a nested builder until
 * BuildImpl turns it into a node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

public class PgAlterViewSetResetExpression : PgCompound, ISqlAlterViewOption
{
    /// <summary>
    /// Reported as Serializer.Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723731533957L;
    public const string NodeName = "AlterViewSetResetExpression"; //Editor


    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAlterViewSetResetExpression> //Editor
    {
        public override long Key { get { return PgAlterViewSetResetExpression.uniqueKey; } }

        /// <summary>
        /// One child is written, and CreateObject reads exactly one back, so the two must stay in
        /// the same order and count.
        /// </summary>
        protected override void WriteChildren(PgAlterViewSetResetExpression node, SerializerContext ctx)
        {
            ctx.Write(node.SetResetExpr);
        }

        protected override PgAlterViewSetResetExpression CreateObject(SerializerContext ctx)
        {
            // Passing 0 picks the non-validating constructor, so deserialization never throws for
            // a null child.
            return new PgAlterViewSetResetExpression((PgSetResetExpression)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Guaranteed non-null only for nodes made by the validating constructors; error nodes leave it
    /// null.
    /// </summary>
    public readonly PgSetResetExpression SetResetExpr;

    /// <summary>
    /// MemberValidation returns true or throws, so the conditional always yields setResetExpr; it
    /// exists only so the check can run in the constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewSetResetExpression(PgSetResetExpression setResetExpr) : this(MemberValidation(setResetExpr) ? setResetExpr : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PgSetResetExpression setResetExpr)
    {
        // The reported argument name is the field name SetResetExpr, which is what a caller of the
        // public API sees.
        string argName = setResetExpr == null ? "SetResetExpr" : null;
        if (argName != null)
        {
            throw new ArgumentNullException(argName, "PgAlterViewSetResetExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter is unused and only distinguishes this overload from the validating
    /// constructor with the same first parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetResetExpression(PgSetResetExpression setResetExpr, int __filler) : base(0)
    {
        SetResetExpr = setResetExpr;
    }

    /// <summary>
    /// Validates, then chains to the location constructor below, which records the location and
    /// marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAlterViewSetResetExpression(PgSetResetExpression setResetExpr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(setResetExpr) ? setResetExpr : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetResetExpression(ref LocationInfo locationInfo, PgSetResetExpression setResetExpr) : base(ref locationInfo, false)
    {
        SetResetExpr = setResetExpr;
    }

    /// <summary>
    /// Derived types choose the error flag here; the child is left unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetResetExpression(
        ref LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Text-based error node with no child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewSetResetExpression(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Location-only error node; true is passed as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgAlterViewSetResetExpression(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgAlterViewSetResetExpression(
        PlainAtom node
    ) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.AlterViewSetResetExpression; } }

    /// <summary>
    /// Only index 0 exists, in line with SlotCount returning 1; other indexes throw
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        if (index == 0) {
            return slot.Fill(SetResetExpr);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }


    /// <summary>
    /// Supplies error nodes for both location and text, and builders seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAlterViewSetResetExpression, PgAlterViewSetResetExpression.Builder>
    {
        protected override PgAlterViewSetResetExpression CreateErrorNode(
            ref LocationInfo location
        )
        {
            return new PgAlterViewSetResetExpression(
                ref location
            );
        }

        protected override PgAlterViewSetResetExpression CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgAlterViewSetResetExpression(text);
        }

        public override Builder CreateBuilder(PgAlterViewSetResetExpression node) { //Editor
            return new Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// The NodeFactory is created lazily and kept in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PgAlterViewSetResetExpression, Builder> Factory => factory ?? (factory = new NodeFactory()); //Editor


    /// <summary>
    /// The keyword and value arguments go straight to the child's Copy, and the wrapper is rebuilt
    /// around the result before TrackCopy reports it with the same token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAlterViewSetResetExpression Copy(PgSetResetKeyword keyword = null, SqlParenthesizedExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) //Editor
    {
        var newNode = PgEmit.Instance.CreateAlterViewSetResetExpression(SetResetExpr.Copy(keyword, value, trackerTokenSource)); //Editor
        base.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// The context rewrites the single child, and a new wrapper is emitted around the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return PgEmit.Instance.CreateAlterViewSetResetExpression( //Editor
            ctx.Apply(SetResetExpr)
        );
    }


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAlterViewSetResetExpression> //Editor
    {
        /// <summary>
        /// Seeding from origin copies its child into the member; a null origin leaves the member
        /// empty.
        /// </summary>
        public Builder(PgAlterViewSetResetExpression origin = null) : base(origin) { if (origin != null)
            {
                setResetExpr.Value = origin.SetResetExpr;
                
            }
        }

        public override int TypeId { get { return PgConstants.AlterViewSetResetExpression; } }

        
        private BaseBuilder.Member<PgSetResetExpression> setResetExpr;
        public PgSetResetExpression SetResetExpr {
            get {
                return setResetExpr.Value;
            }
            // Assigning null throws immediately, so an explicit null can never reach BuildImpl
            // through this setter.
            set {
                setResetExpr.SetValue(
                    value ?? throw new ArgumentNullException(
                        nameof(value), 
                        "SetResetExpr value can't be null."
                    ) 
                    , this
                );
            }
        }

        /// <summary>
        /// Turns the member into a nested builder obtained from the given factory; the overload
        /// without arguments uses PgSetResetExpression.Factory.
        /// </summary>
        public TBuilder GetSetResetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PgSetResetExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { //Editor
            return GetBuilder(factory, ref setResetExpr);
        }
        public PgSetResetExpression.Builder GetSetResetExprBuilder() => this.GetSetResetExprBuilder(PgSetResetExpression.Factory); //Editor

        public void SetSetResetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgSetResetExpression
        { //Editor
            setResetExpr.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static lambda returns the member field by reference, so the proxy acts on this
        /// builder's own storage.
        /// </summary>
        public MemberProxy<PgSetResetExpression> GetSetResetExprSlot() {
            return CreateMemberProxy(this, static builder => ref builder.setResetExpr); //Editor
        }

        protected override PgAlterViewSetResetExpression BuildImpl() {
            try {
                // The member's GetValue supplies the child; any ArgumentNullException during
                // building is converted through GetMissingMemberException.
                return PgEmit.Instance.AlterViewSetResetExpression( //Editor
                    setResetExpr.GetValue()
                );
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
