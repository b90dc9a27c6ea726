/*
 * Models the partition bound clause WITH ( MODULUS n , REMAINDER n ) as a syntax node with eight
 * read-only child tokens. Only the two numeric literals can vary through Copy or the Builder.
 * Public constructors check that every child is non-null. The protected filler and location
 * constructors assign fields directly and back the serializer and error-node paths. GetSlot, the
 * Serializer and Replace all walk the children in the same source order, so that order must stay
 * in step across them. Copy and the nested Builder rebuild nodes through PgEmit, swapping the
 * literals while keeping the original keywords and punctuation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    ///<summary>
    ///Represents the partition boundary specification "MODULUS" Numeric_Literal 
    /// COMMA "REMAINDER" Numeric_Literal.
    ///</summary>
    public class PgBoundSpecWith : PgPartitionBoundySpec
    {
        ///<summary>
        ///Represents the member: With.
        ///</summary>
        public readonly SqlKeyword With;
        ///<summary>
        ///Represents the member: Lpar.
        ///</summary>
        public readonly SqlPunctuator Lpar;
        ///<summary>
        ///Represents the member: Modulus.
        ///</summary>
        public readonly PgKeyword Modulus;
        ///<summary>
        ///Represents the member: NumLiteral1.
        ///</summary>
        public readonly SqlLiteralExpr NumLiteral1;
        ///<summary>
        ///Represents the member: Comma.
        ///</summary>
        public readonly SqlPunctuator Comma;
        ///<summary>
        ///Represents the member: Remainder.
        ///</summary>
        public readonly PgKeyword Remainder;
        ///<summary>
        ///Represents the member: NumLiteral2.
        ///</summary>
        public readonly SqlLiteralExpr NumLiteral2;
        ///<summary>
        ///Represents the member: Rpar.
        ///</summary>
        public readonly SqlPunctuator Rpar;
        ///<summary>
        ///Node name.
        ///</summary>
        public const string NodeName = "BoundSpecWith";

        ///<summary>
        ///Factory to create <see cref="PgBoundSpecWith"/> or <see cref="PgBoundSpecWith.Builder"/> instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgBoundSpecWith, PgBoundSpecWith.Builder> Factory => factory ?? (factory = new NodeFactory());

        // private data
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key below to tag serialized nodes of this type.
        /// </summary>
        private const long uniqueKey = 639276723731766963;

        [ExcludeFromCodeCoverage]
        internal PgBoundSpecWith(SqlKeyword @with, SqlPunctuator lpar, PgKeyword modulus, SqlLiteralExpr numLiteral1, SqlPunctuator comma, PgKeyword remainder, SqlLiteralExpr numLiteral2, SqlPunctuator rpar)
            : this(MemberValidation(@with, lpar, modulus, numLiteral1, comma, remainder, numLiteral2, rpar) ? @with : null, lpar, modulus, numLiteral1, comma, remainder, numLiteral2, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with, SqlPunctuator lpar, PgKeyword modulus, SqlLiteralExpr numLiteral1, SqlPunctuator comma, PgKeyword remainder, SqlLiteralExpr numLiteral2, SqlPunctuator rpar)
        {
            // Members are checked in source order and only the first null is reported, so with
            // both lpar and comma null the exception names Lpar.
            var notAllowedNull = @with is null ? nameof(With) : lpar is null ? nameof(Lpar) : modulus is null ? nameof(Modulus) : numLiteral1 is null ? nameof(NumLiteral1) : comma is null ? nameof(Comma) : remainder is null ? nameof(Remainder) : numLiteral2 is null ? nameof(NumLiteral2) : rpar is null ? nameof(Rpar) : null;
            if(notAllowedNull != null)
                throw new ArgumentNullException(notAllowedNull, $"{nameof(PgBoundSpecWith)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check; the serializer's CreateObject reaches this
        /// overload, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecWith(SqlKeyword @with, SqlPunctuator lpar, PgKeyword modulus, SqlLiteralExpr numLiteral1, SqlPunctuator comma, PgKeyword remainder, SqlLiteralExpr numLiteral2, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            With = @with;
            Lpar = lpar;
            Modulus = modulus;
            NumLiteral1 = numLiteral1;
            Comma = comma;
            Remainder = remainder;
            NumLiteral2 = numLiteral2;
            Rpar = rpar;
        }

        /// <summary>
        /// Applies the same validation as the plain constructor, then forwards the source location;
        /// the chained overload passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundSpecWith(SqlKeyword @with, SqlPunctuator lpar, PgKeyword modulus, SqlLiteralExpr numLiteral1, SqlPunctuator comma, PgKeyword remainder, SqlLiteralExpr numLiteral2, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@with, lpar, modulus, numLiteral1, comma, remainder, numLiteral2, rpar) ? @with : null, lpar, modulus, numLiteral1, comma, remainder, numLiteral2, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecWith(ref LocationInfo locationInfo, SqlKeyword @with, SqlPunctuator lpar, PgKeyword modulus, SqlLiteralExpr numLiteral1, SqlPunctuator comma, PgKeyword remainder, SqlLiteralExpr numLiteral2, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            With = @with;
            Lpar = lpar;
            Modulus = modulus;
            NumLiteral1 = numLiteral1;
            Comma = comma;
            Remainder = remainder;
            NumLiteral2 = numLiteral2;
            Rpar = rpar;
        }

        /// <summary>
        /// Lets subclasses choose the error flag themselves; no members are assigned, so all eight
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundSpecWith(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw atoms, used by NodeFactory.CreateErrorNode; all members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecWith(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: isError is fixed to true and every member stays null, so code
        /// reading the fields of such a node must expect nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundSpecWith(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PgBoundSpecWith(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.BoundSpecWith;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source token order, 0 for With through 7 for Rpar, matching
            // SlotCount and the serializer's write order; any other index throws
            // ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Modulus);
                case 3: return slot.Fill(NumLiteral1);
                case 4: return slot.Fill(Comma);
                case 5: return slot.Fill(Remainder);
                case 6: return slot.Fill(NumLiteral2);
                case 7: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Only the two literals can be replaced, and a null argument keeps the current literal, so
        /// Copy cannot clear one. The other six children are reused as they are. For example,
        /// Copy(numLiteral2: x) yields the same clause with x as the REMAINDER value. The new node
        /// and the optional token source are then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBoundSpecWith Copy(SqlLiteralExpr numLiteral1 = null, SqlLiteralExpr numLiteral2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ast = PgEmit.Instance.CreateBoundSpecWith(With, Lpar, Modulus, numLiteral1 ?? NumLiteral1, Comma, Remainder, numLiteral2 ?? NumLiteral2, Rpar);
            TrackCopy(ast, trackerTokenSource);
            return ast;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including the fixed keywords and punctuators, through the
            // replacer context in slot order and builds a fresh node from the results. Unlike
            // Copy, this path can change the keywords and punctuators too.
            return PgEmit.Instance.CreateBoundSpecWith(
                ctx.Apply(With),
                ctx.Apply(Lpar),
                ctx.Apply(Modulus),
                ctx.Apply(NumLiteral1),
                ctx.Apply(Comma),
                ctx.Apply(Remainder),
                ctx.Apply(NumLiteral2),
                ctx.Apply(Rpar));
        }

        /// <summary>
        /// Cached by the static Factory property on first access; it supplies error nodes for both
        /// failure shapes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgBoundSpecWith, PgBoundSpecWith.Builder>
        {
            protected override PgBoundSpecWith CreateErrorNode(ref LocationInfo location)
            {
                return new PgBoundSpecWith(ref location);
            }

            protected override PgBoundSpecWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgBoundSpecWith(text);
            }

            public override PgBoundSpecWith.Builder CreateBuilder(PgBoundSpecWith node)
            {
                return new PgBoundSpecWith.Builder(node);
            }
        }

        ///<summary>
        ///<see cref="ISerializerDelegate"/> implementation for <see cref="PgBoundSpecWith"/>.
        ///</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgBoundSpecWith>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgBoundSpecWith node, SerializerContext ctx)
            {
                // The write order must match the positional reads in CreateObject, which cast each
                // value back; swapping two writes would make those casts fail or put tokens in the
                // wrong fields.
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                ctx.Write(node.Modulus);
                ctx.Write(node.NumLiteral1);
                ctx.Write(node.Comma);
                ctx.Write(node.Remainder);
                ctx.Write(node.NumLiteral2);
                ctx.Write(node.Rpar);
            }

            protected override PgBoundSpecWith CreateObject(SerializerContext ctx)
            {
                // Reads the eight children in the order WriteChildren wrote them and uses the
                // filler overload, so no null validation runs on deserialized data.
                return new PgBoundSpecWith((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (PgKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (PgKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        ///<summary>
        ///The builder class for PgBoundSpecWith instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBoundSpecWith>
        {
            #pragma warning disable CA1821 // Remove empty Finalizers| Roslyn bug #33638
            /// <summary>
            /// Only the two literals are editable through the builder. The keywords and punctuators
            /// come from the origin through Copy, or from PgEmit when the builder has no origin.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> numLiteral1;
            private BaseBuilder.Member<SqlLiteralExpr> numLiteral2;
            #pragma warning restore

            public Builder(PgBoundSpecWith origin = null)
                :base(origin)
            {
                // Seeds the members from the origin so the getters return its literals before any
                // setter runs; without an origin nothing is seeded.
                if(origin != null)
                {
                    numLiteral1.Value = origin.NumLiteral1;
                    numLiteral2.Value = origin.NumLiteral2;
                }
            }

            public override int TypeId => PgConstants.BoundSpecWith;

            public SqlLiteralExpr NumLiteral1 
            {
                get 
                {
                    return numLiteral1.Value;
                }
                set 
                {
                    // Null is rejected at assignment rather than later at build time.
                    numLiteral1.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(NumLiteral1)} value can't be null."), this); 
                }
            }
            #pragma warning disable
            public TBuilder GetNumLiteral1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the literal through the shared GetBuilder helper,
                // which receives the member by reference.
                return GetBuilder(factory, ref numLiteral1);
            }

            public void SetNumLiteral1Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                numLiteral1.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetNumLiteral1Slot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's member in place.
                return CreateMemberProxy(this, static (builder) => ref builder.numLiteral1);
            }
            #pragma warning restore

            public SqlLiteralExpr NumLiteral2 
            {
                get 
                {
                    return numLiteral2.Value;
                }
                set 
                {
                    // Same null rule as NumLiteral1: the REMAINDER literal cannot be unset through
                    // the property.
                    numLiteral2.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(NumLiteral2)} value can't be null."), this); 
                }
            }
            #pragma warning disable
            public TBuilder GetNumLiteral2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref numLiteral2);
            }

            public void SetNumLiteral2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                numLiteral2.SetBuilder(builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetNumLiteral2Slot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.numLiteral2);
            }
            #pragma warning restore
            
            protected override PgBoundSpecWith BuildImpl()
            {
                // A builder with an origin copies it, passing the current literals; since Copy
                // falls back on null arguments, any literal without a value keeps the origin's.
                if(Origin != null)
                    return Origin.Copy(numLiteral1.GetValue(), numLiteral2.GetValue(), CopyTrackerToken);
                
                try
                {
                    // Without an origin, PgEmit supplies the fixed tokens and attaches Comments.
                    // An ArgumentNullException it throws is rethrown as the exception from
                    // GetMissingMemberException.
                    return PgEmit.Instance.BoundSpecWith(numLiteral1.GetValue(), numLiteral2.GetValue(), Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
