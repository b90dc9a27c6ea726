/*
 * Represents a DB2 Values ending clause as an immutable syntax-tree node that holds a single
 * required keyword. The internal constructors reject a null keyword, while the protected filler
 * overload, which the serializer uses, assigns it without a check. Traversal sees one slot, and
 * the serializer writes and reads only the keyword. The Builder has no members, so it either
 * copies its origin or asks Db2Emit to build a node from Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
    ///<summary>
    ///Text := 'EndingClause_Values'
    ///</summary>
    public class Db2Values : Db2EndingClause
    {
        /// <summary>
        /// Required keyword and the node's only slot.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Values;

        public const string NodeName = "Values";


        /// <summary>
        /// Validates the keyword, then assigns it through the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Values(
                                  Miberia.AnsiSql.AST.SqlKeyword values
        )
            : this(MemberValidation(values) ? values : null
            ,0)
        {
        }

        /// <summary>
        /// Returns true or throws an ArgumentNullException naming "Values"; the boolean result lets
        /// it run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                                  Miberia.AnsiSql.AST.SqlKeyword values
        )
        {
            {
                var argumentName = values == null ? "Values" : null;
                if (argumentName != null)
                    throw new System.ArgumentNullException(argumentName, 
                    "Db2Values must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No null check; the serializer rebuilds nodes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Values(
            Miberia.AnsiSql.AST.SqlKeyword values,
            int __filler) // __filler is added to workaround the type erased issue
            : base(0)
        {

            this.Values = values;
        }

        [ExcludeFromCodeCoverage]
        internal Db2Values(
                            Miberia.AnsiSql.AST.SqlKeyword values
        , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(values) ? values : null)
        {
        }

        /// <summary>
        /// Builds a regular node with a location, passing false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Values(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword values) : base(ref locationInfo, false)
        {

            this.Values = values;
        }

        /// <summary>
        /// Leaves the keyword null and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Values(ref LocationInfo locationInfo,bool isError)
                : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error-node constructor that NodeFactory uses for recovered text; the keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Values(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor with a location; it passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Values(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Values(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.Values;
            }
        }

        /// <summary>
        /// Only index 0 is valid and any other index throws, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
             if (index == 0)
                 return slot.Fill(Values);

                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Values, Builder>
        {

            protected override Db2Values CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Values(ref location);
            }
            protected override Db2Values CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Values(text);
            }
            public override Builder CreateBuilder(Db2Values node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2Values, Db2Values.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Key identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2Values>
        {
            /// <summary>
            /// The unique identifier for nodes of type Db2Values.
            /// </summary>
            const long uniqueKey = 639276723740207807L;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2Values node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
            }

            /// <summary>
            /// Reads one value and casts it to SqlKeyword; the cast throws if the stream holds an
            /// object of a different type at that point.
            /// </summary>
            protected override Db2Values CreateObject(SerializerContext ctx)
            {
                return new Db2Values(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Has no member fields; BuildImpl either copies the origin or builds from Comments through
        /// Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Values>
        {


            public Builder(Db2Values origin = null) : base(origin)
            {
            }
            public override int TypeId => Db2Constants.Values;


            protected override Db2Values BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                            CopyTrackerToken);
                }
                try
                {
                    // Only Comments is passed, and an ArgumentNullException from Db2Emit becomes a
                    // missing-member error.
                    return Db2Emit.Instance.Values(
                        Comments);
                }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }
        }


        ///<summary>
        ///Creates a copy of this Db2Values and replaces the specified members with new values.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public Db2Values Copy(
            ICopyTrackerTokenSource trackerTokenSource=default)
        {
            // Copy takes no member arguments, so the keyword carries over unchanged.
            var result = Db2Emit.Instance.CreateValues(
                this.Values);
            this.TrackCopy(result,trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through the replacer context before the new node is built.
            return Db2Emit.Instance.CreateValues(
                ctx.Apply(this.Values));
        }

    }
}
