 /*
  * Models the alter-table option that drops a named constraint as a syntax node with three
  * required children: the DROP keyword, the CONSTRAINT keyword and the constraint name. The
  * validating constructors reject null children. The int-tagged constructor used by
  * deserialization takes children as given, and the error constructors build placeholder nodes
  * from a location or raw text. Children are exposed through numbered slots. The node can be
  * copied with a new name, rebuilt child by child by a replacer, and written and read by an
  * exported serializer. A nested builder edits only the name and produces the finished node either
  * by copying its origin or through the emitter.
  */
 using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using StringBytes = System.ArraySegment<byte>;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
        [Category("DDL", true, false)]
        [GrammarElement("DROP CONSTRAINT", true, false)]
    public class TdAlterOptionsDropConstraintName : TdAlterTableAlterOptions
    {
        #region Members
        /// <summary>
        /// The children are readonly, and slots 0, 1 and 2 map to them in declaration order; when
        /// set through a validating constructor, none of them is null.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Constraint;
        public readonly SqlName Name;
        #endregion Members

        #region Class constants
        public const string NodeName = "AlterOptionsDropConstraintName";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623396315L;
        #endregion Class constants


        #region Construction
        
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropConstraintName(SqlKeyword drop, SqlKeyword constraint, SqlName name): this(MemberValidation(drop, constraint, name) ? drop : null, constraint, name, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword constraint, SqlName name)
        {
            // Members are checked in the order Drop, Constraint, Name, so the exception names only
            // the first null one; with drop and name both null it reports "Drop".
            string nullMemberName = 
                drop == null ? "Drop" :
                constraint == null ? "Constraint" :
                name == null ? "Name" :
                null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "TdAlterOptionsDropConstraintName must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropConstraintName(SqlKeyword drop, SqlKeyword constraint, SqlName name, int __filler): base(0)
        {
            this.Drop = drop;
            this.Constraint = constraint;
            this.Name = name;
        }

        
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropConstraintName(SqlKeyword drop, SqlKeyword constraint, SqlName name, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(drop, constraint, name) ? drop : null, constraint, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropConstraintName(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword constraint, SqlName name)
            :
            base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Constraint = constraint;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropConstraintName(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropConstraintName(Sequence<PlainAtom> text): base(text)
        {
        }

        
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropConstraintName(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropConstraintName(PlainAtom node)
            : base(node)
        {
        }
        #endregion Construction

        #region ISyntaxNode members
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.AlterOptionsDropConstraintName; }
        }
        #endregion ISyntaxNode members

        #region IReadOnlyBuilt members
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // This index-to-child mapping must stay in step with SlotCount and the field order.
            // Any index outside 0 to 2 throws ArgumentException.
            switch (index)
            {
            case 0:
            return slot.Fill(this.Drop);
            case 1:
            return slot.Fill(this.Constraint);
            case 2:
            return slot.Fill(this.Name);
            default:
            throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        #endregion IReadOnlyBuilt members

        #region Factory methods
        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterOptionsDropConstraintName, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdAlterOptionsDropConstraintName, Builder>
        {
            protected override TdAlterOptionsDropConstraintName CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterOptionsDropConstraintName(ref location);
            }

            protected override TdAlterOptionsDropConstraintName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterOptionsDropConstraintName(text);
            }

            public override Builder CreateBuilder(TdAlterOptionsDropConstraintName node)
            {
                return new Builder(node);
            }
        }
                
        [ExcludeFromCodeCoverage]
        public TdAlterOptionsDropConstraintName Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result =
                TdEmit.Instance.CreateAlterOptionsDropConstraintName(this.Drop, this.Constraint, name ?? this.Name);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            =>
            TdEmit.Instance.CreateAlterOptionsDropConstraintName(ctx.Apply(this.Drop), ctx.Apply(this.Constraint), ctx.Apply(this.Name));
        
        #endregion Factory methods

        #region Serialization support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdAlterOptionsDropConstraintName>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdAlterOptionsDropConstraintName node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject reads them back in that
                // same order, so the two methods must change together.
                ctx.Write(node.Drop);
                ctx.Write(node.Constraint);
                ctx.Write(node.Name);
            }

            protected override TdAlterOptionsDropConstraintName CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads yield Drop, Constraint and
                // Name in written order. Because the non-validating constructor is used, null
                // children read from a stream raise no exception here.
                return new TdAlterOptionsDropConstraintName((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion Serialization support
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdAlterOptionsDropConstraintName>
        {
            /// <summary>
            /// The builder holds only the name; the DROP and CONSTRAINT keywords are not builder
            /// inputs.
            /// </summary>
            private Member<SqlName> name;
            
            public Builder(TdAlterOptionsDropConstraintName origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.AlterOptionsDropConstraintName;
                }
            }

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Null is rejected, so assigning null throws ArgumentNullException rather than
                    // leaving the member unset.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>
                ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() =>
                CreateMemberProxy(this, builder => ref builder.name);
            
            protected override TdAlterOptionsDropConstraintName BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's keywords, takes
                    // the builder's current name and carries the builder's copy tracker token.
                    return Origin.Copy(name.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter receives only the name and the builder's
                        // comments. Any ArgumentNullException it raises is converted into the
                        // builder's missing-member exception.
                        return TdEmit.Instance.AlterOptionsDropConstraintName(name.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
