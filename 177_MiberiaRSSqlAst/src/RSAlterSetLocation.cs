/*
 * Models the SET LOCATION action of an ALTER TABLE statement as a syntax-tree node made of two
 * keywords and a literal value. The internal constructors throw on any null member. The protected
 * constructors either store children without checks (the filler overload used by deserialization)
 * or mark the node as an error and assign no children. Three ordered slots expose the children,
 * and the nested Serializer writes and reads them in that same sequence. The Builder and Copy
 * change only the literal value and produce new nodes through RSEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class RSAlterSetLocation: SqlAlterTableAction, IRSAst
    {
        /// <summary>
        /// Both keywords are set once at construction and remain null on error nodes.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword Location;
        /// <summary>
        /// This is the literal that follows the LOCATION keyword, and the only child that Copy and
        /// the Builder can replace.
        /// </summary>
        public readonly SqlLiteralExpr LiteralValue;

        public new const string NodeName = "AlterSetLocation";
        private static readonly Nil InitToken = RSLanguageServices.InitToken;

        #region Constructors

        internal RSAlterSetLocation(SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue)
            : this(MemberValidation(@set,location,literalValue)?@set:null, location, literalValue, 0)
        {
        }
        /// <summary>
        /// Names the first null argument, checking Set, then Location, then LiteralValue, and
        /// throws with that name as the parameter. For example, when only LiteralValue is null, the
        /// array becomes {"LiteralValue"}, the All check fails, and First supplies "LiteralValue".
        /// </summary>
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue)
        {
            var arguments = new[]
            {
                object.ReferenceEquals(@set, null) ? "Set" : object.ReferenceEquals(location, null) ? "Location" : object.ReferenceEquals(literalValue, null) ? "LiteralValue" : null
            };
            if (!arguments.All(arg => object.ReferenceEquals(arg, null)))
            {
                throw new ArgumentNullException(arguments.First(), "RSAlterSetLocation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only distinguishes this overload from the validating one. It assigns
        /// children without null checks.
        /// </summary>
        protected RSAlterSetLocation(SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue, int __filler)
            : base(0)
        {
            // Touching the static field ensures the type's static initializer, which reads
            // RSLanguageServices.InitToken, has run first.
            _ = RSAlterSetLocation.InitToken;
            this.Set = @set;
            this.Location = location;
            this.LiteralValue = literalValue;
        }

        /// <summary>
        /// Validates first, then passes the location to the protected constructor that marks the
        /// node as not an error.
        /// </summary>
        internal RSAlterSetLocation(SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set,location,literalValue)?@set:null, location, literalValue)
        {
        }

        protected RSAlterSetLocation(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword location, SqlLiteralExpr literalValue)
            : base(ref locationInfo, isError: false)
        {
            _ = RSAlterSetLocation.InitToken;
            this.Set = @set;
            this.Location = location;
            this.LiteralValue = literalValue;
        }

        protected RSAlterSetLocation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = RSAlterSetLocation.InitToken;
        }

        protected internal RSAlterSetLocation(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = RSAlterSetLocation.InitToken;
        }

        /// <summary>
        /// Creates an error node whose base receives isError true and whose three children stay
        /// null.
        /// </summary>
        protected internal RSAlterSetLocation(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = RSAlterSetLocation.InitToken;
        }

        protected RSAlterSetLocation(PlainAtom node)
            : base(node)
        {
            _ = RSAlterSetLocation.InitToken;
        }
        #endregion

        #region Node interface

        protected override int AstType { get 
        { 
            return RSConstants.AlterSetLocation; 
        } }

        /// <summary>
        /// Index 0 is Set, 1 is Location and 2 is LiteralValue. This must stay consistent with
        /// SlotCount and the Serializer order, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Set);
            case 1:
                return slot.Fill(this.Location);
            case 2:
                return slot.Fill(this.LiteralValue);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        /// <summary>
        /// Lazily created on first use and cached in the static field.
        /// </summary>
        public static new Factory<RSAlterSetLocation,RSAlterSetLocation.Builder> Factory 
        { get { return RSAlterSetLocation.factory ?? (RSAlterSetLocation.factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<RSAlterSetLocation,RSAlterSetLocation.Builder>
        {
            protected override RSAlterSetLocation CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterSetLocation(ref location);
            }
            protected override RSAlterSetLocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterSetLocation(text);
            }
            public override RSAlterSetLocation.Builder CreateBuilder(RSAlterSetLocation node)
            {
                return new RSAlterSetLocation.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<RSAlterSetLocation>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSAlterSetLocation node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Location);
                ctx.Write(node.LiteralValue);
            }

            protected override RSAlterSetLocation CreateObject(SerializerContext ctx) 
            {
                // Left-to-right argument evaluation makes the three Read calls match
                // WriteChildren's order. The filler constructor skips the null check.
                return new RSAlterSetLocation((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723832722334L;

        /// <summary>
        /// Reuses both keywords and takes a new literal only when one is given, so passing null
        /// keeps the existing value. The copy is registered through TrackCopy with the supplied
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSAlterSetLocation Copy( 
            SqlLiteralExpr literalValue = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateAlterSetLocation(this.Set, this.Location, literalValue ?? this.LiteralValue);
            this.TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }

        /// <summary>
        /// Applies the replacer to every child and creates a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateAlterSetLocation(
                ctx.Apply(this.Set), 
                ctx.Apply(this.Location), 
                ctx.Apply(this.LiteralValue));
        }

        #region IRSAst Members

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        #endregion

        /// <summary>
        /// Holds only the literal value; the keywords come from the origin when copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSAlterSetLocation>
        {
            private BaseBuilder.Member<SqlLiteralExpr> literalValue;

            [ExcludeFromCodeCoverage]
            public Builder(RSAlterSetLocation origin = null)
                : base(origin)
            {
                // Starts from the origin's literal, so an unedited builder reproduces it.
                if (origin != null)
                {
                    this.literalValue.Value = origin.LiteralValue;
                }
            }

            public override int TypeId { get { return RSConstants.AlterSetLocation; } }
            public SqlLiteralExpr LiteralValue
            { 
                get { return this.literalValue.Value; } 
                // Null is refused immediately through the throw expression.
                set { this.literalValue.SetValue(value??throw new ArgumentNullException(nameof(value), "LiteralValue value can't be null."), this); }
            }
        
            [ExcludeFromCodeCoverage]
            public TBuilder GetLiteralValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode: SqlLiteralExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.literalValue);
            }

            [ExcludeFromCodeCoverage]
            public void SetLiteralValueBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode: SqlLiteralExpr
            {
                this.literalValue.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlLiteralExpr> GetLiteralValueSlot()
            {
                // The lambda returns a ref to the builder's field, which lets the proxy read and
                // write the member in place.
                return BaseBuilder.CreateMemberProxy(this, (RSAlterSetLocation.Builder builder) => ref builder.literalValue);
            }

            /// <summary>
            /// When an origin exists, it is copied with the current literal. Otherwise a new node
            /// is created from the literal and Comments, and a missing value surfaces as the
            /// builder's missing-member exception rather than the raw ArgumentNullException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override RSAlterSetLocation BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.literalValue.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.AlterSetLocation(this.literalValue.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    } // end of class RSAlterSetLocation
} // end of namespace Miberia.RS.Sql.Ast
