/*
 * Represents a parenthesized SQL statement used as an iteration value. It holds an Lpar
 * punctuator, the statement and an Rpar punctuator as three child slots. The validating
 * constructors throw ArgumentNullException naming the first null member. The protected filler and
 * error constructors skip that check, so deserialization and error recovery can build nodes
 * without it. GetSlot and the nested Serializer both walk the children in the same order. Copy,
 * Replace and the Builder produce new nodes through OraEmit, and the Builder lets only the
 * statement be changed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// All members are readonly, so a change is made by producing a new node through Copy, Replace
    /// or the Builder rather than by mutating this one.
    /// </summary>
    public class OraPlIterationValueStat : OraPlIterationValue
    {
        /// <summary>
        /// Hides the base NodeName with this node's own name through the new modifier.
        /// </summary>
        public new const string NodeName = "PlIterationValueStat";

        // Members
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Required in the validating constructors; MemberValidation rejects null here just as for
        /// both punctuators.
        /// </summary>
        public readonly ISqlStatement SqlStatement;
        public readonly SqlPunctuator Rpar;

        // Constructor
        /// <summary>
        /// Creates an instance of the OraPlIterationValueStat.
        /// All specified members must not be null.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs if one of the specified members is null.</exception>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationValueStat(SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar)
            : this(MemberValidation(lpar, sqlStatement, rpar) ? lpar : null
            , sqlStatement
            , rpar
            , 0) { }

        /// <summary>
        /// Either throws or returns true, so it can run inside the constructor initializer before
        /// chaining. Checks go in member order, so with Lpar and SqlStatement both null the
        /// exception names "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar)
        {
            var argument =
                  (lpar == null) ? "Lpar" :
                  (sqlStatement == null) ? "SqlStatement" :
                  (rpar == null) ? "Rpar" :
                  null;
            if (argument != null) throw new ArgumentNullException(argument, "OraPlIterationValueStat must not contain null members.");
            // Returning only true means the caller's conditional always passes lpar through
            // unchanged.
            return true;
        }

        /// <summary>
        /// The int filler only tells this overload apart and stores members without validation;
        /// Serializer.CreateObject uses it, so deserialized children are not rechecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlIterationValueStat(SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Lpar = lpar;
            this.SqlStatement = sqlStatement;
            this.Rpar = rpar;
        }

        // LocationInfo passing constructor
        /// <summary>
        /// Creates an instance of the OraPlIterationValueStat.
        /// All specified members must not be null.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs if one of the specified members is null.</exception>
        [ExcludeFromCodeCoverage]
        internal OraPlIterationValueStat(SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, sqlStatement, rpar) ? lpar : null
            , sqlStatement
            , rpar) { }

        /// <summary>
        /// Same storage as the filler overload but records location info, passing false as the base
        /// isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlIterationValueStat(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlStatement sqlStatement, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.SqlStatement = sqlStatement;
            this.Rpar = rpar;
        }

        // Error constructors
        [ExcludeFromCodeCoverage]
        protected OraPlIterationValueStat(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms; the three member fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlIterationValueStat(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location, passing true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlIterationValueStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraPlIterationValueStat(PlainAtom node)
            : base(node) { }


        /// <summary>
        /// Builder.TypeId returns the same constant, so the two must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlIterationValueStat;
            }
        }

        /// <summary>
        /// Maps a slot index to a child in source order: 0 is Lpar, 1 is SqlStatement, 2 is Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.SqlStatement);
                case 2:
                    return slot.Fill(this.Rpar);
                // Any index outside 0 to 2, such as 3 or -1, ends here; SlotCount must match the
                // number of cases.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Lets generic code that only knows the Factory base type create error nodes and builders
        /// for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlIterationValueStat, Builder>
        {
            protected override OraPlIterationValueStat CreateErrorNode(ref LocationInfo location)
                => new OraPlIterationValueStat(ref location);
            protected override OraPlIterationValueStat CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPlIterationValueStat(text);

            public override Builder CreateBuilder(OraPlIterationValueStat node)
                => new Builder(node);
        }

        /// <summary>
        /// Gets an instance of the factory class for creating new AST nodes of type OraPlIterationValueStat when needed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlIterationValueStat, Builder> Factory
            => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Filled on first access of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized form.
        /// </summary>
        const long uniqueKey = 639276723780522213L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlIterationValueStat>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in the same order, so
            /// the two must change together.
            /// </summary>
            protected override void WriteChildren(OraPlIterationValueStat node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.SqlStatement);
                ctx.Write(node.Rpar);
            }

            protected override OraPlIterationValueStat CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so MemberValidation does not run on deserialized
                // children.
                return new OraPlIterationValueStat((SqlPunctuator)ctx.Read(), (ISqlStatement)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A non-null sqlStatement replaces the current one, and null keeps it, so null cannot
        /// clear the statement. Lpar and Rpar are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlIterationValueStat Copy(ISqlStatement sqlStatement = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlIterationValueStat node_ = OraEmit.Instance.CreatePlIterationValueStat(this.Lpar, sqlStatement ?? this.SqlStatement, this.Rpar);
            // Records the new node as a copy of this one through the given token source.
            this.TrackCopy(node_, trackerTokenSource);

            return node_;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply and the node is recreated through OraEmit, the
            // same creation path Copy uses.
            return OraEmit.Instance.CreatePlIterationValueStat(ctx.Apply(Lpar), ctx.Apply(SqlStatement), ctx.Apply(Rpar));
        }

        /// <summary>
        /// The OraPlIterationValueStat's builder class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlIterationValueStat>
        {
            /// <summary>
            /// Preloading the statement from the origin means building an untouched builder copies
            /// the origin with its own statement.
            /// </summary>
            public Builder(OraPlIterationValueStat origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.sqlStatement.Value = origin.SqlStatement;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlIterationValueStat; }
            }



            Member<ISqlStatement> sqlStatement;
            public ISqlStatement SqlStatement
            {
                get { return this.sqlStatement.Value; }
                // Null is rejected on assignment; leave the property unassigned instead of setting
                // null.
                set { this.sqlStatement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SqlStatement value can't be null."), this); }
            }
            /// <summary>
            /// Gets a builder for the statement member, created through the given factory.
            /// </summary>
            public TBuilder GetSqlStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.sqlStatement);
            }

            public void SetSqlStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                this.sqlStatement.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the sqlStatement field by ref, so reads and writes through it act
            /// on this builder's member.
            /// </summary>
            public MemberProxy<ISqlStatement> GetSqlStatementSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlStatement>(this, (builder) => ref builder.sqlStatement);
            }


            /// <summary>
            /// With an origin, copies it with the member's current value and the copy-tracker
            /// token; without one, creates a new node through OraEmit with the builder's comments.
            /// </summary>
            protected override OraPlIterationValueStat BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(sqlStatement.GetValue(), base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlIterationValueStat(sqlStatement.GetValue(), base.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from node creation is rethrown as the base
                        // builder's missing-member exception, built from the original.
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
