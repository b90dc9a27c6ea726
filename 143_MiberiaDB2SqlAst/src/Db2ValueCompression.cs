/*
 * Models a DB2 value-compression setting as an immutable syntax-tree node that can serve as a
 * create-table option, a create-table property and a DDL option. It holds two required keywords,
 * Value and Compression, which the internal constructors check for null and which traversal sees
 * as slots 0 and 1. Every constructor reads InitToken, which forces this class's static
 * initialization, and with it the read of Db2LanguageServices.InitToken, before any instance
 * exists. The nested Serializer, the Builder, Copy and Replace each create new instances and never
 * change an existing one.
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
    ///Text := '\0x006F' | 'DDL_ValueCompresion_OFF' | 'DDL_ValueCompresion_ON'
    ///</summary>
    public class Db2ValueCompression : SqlCompound, ISqlCreateTableOption,ISqlCreateTableProperty,ISqlDdlOption, IDb2Ast
    {
        /// <summary>
        /// Required keyword in slot 0, and the first value the serializer writes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Value;

        /// <summary>
        /// Required keyword in slot 1.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Compression;

        public const string NodeName = "ValueCompression";
        /// <summary>
        /// Each constructor reads this through a discard; the read guarantees that this static
        /// field, taken from Db2LanguageServices, is initialized before the instance is built.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;


        /// <summary>
        /// Validates both keywords, then assigns them through the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ValueCompression(
                                  Miberia.AnsiSql.AST.SqlKeyword value,
                                  Miberia.AnsiSql.AST.SqlKeyword compression
        )
            : this(MemberValidation(value, compression) ? value : null,
                    compression
            ,0)
        {
        }

        /// <summary>
        /// Checks Value before Compression, so when both are null the exception names "Value"; it
        /// returns true only so it can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                                  Miberia.AnsiSql.AST.SqlKeyword value,
                                  Miberia.AnsiSql.AST.SqlKeyword compression
        )
        {
            {
                var argumentName = value == null ? "Value" : compression == null ? "Compression" : null;
                if (argumentName != null)
                    throw new System.ArgumentNullException(argumentName, 
                    "Db2ValueCompression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No null check here; the serializer uses this overload to rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ValueCompression(
            Miberia.AnsiSql.AST.SqlKeyword value,
            Miberia.AnsiSql.AST.SqlKeyword compression,
            int __filler) // __filler is added to workaround the type erased issue
            : base(0)
        {
            _ = InitToken;

            this.Value = value;

            this.Compression = compression;
        }

        [ExcludeFromCodeCoverage]
        internal Db2ValueCompression(
                            Miberia.AnsiSql.AST.SqlKeyword value,
                            Miberia.AnsiSql.AST.SqlKeyword compression
        , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(value, compression) ? value : null, compression)
        {
        }

        /// <summary>
        /// Builds a regular node with a location, passing false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ValueCompression(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword value,
            Miberia.AnsiSql.AST.SqlKeyword compression) : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Value = value;

            this.Compression = compression;
        }

        /// <summary>
        /// Leaves both keywords null and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ValueCompression(ref LocationInfo locationInfo,bool isError)
                : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Error-node constructor that NodeFactory uses for recovered text; both keywords stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ValueCompression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor with a location; it passes true as the error flag and leaves both
        /// keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ValueCompression(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ValueCompression(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.ValueCompression;
            }
        }

        /// <summary>
        /// Index 0 is Value, index 1 is Compression, and any other index throws; this must match
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
             if (index == 0)
                 return slot.Fill(Value);

             if (index == 1)
                 return slot.Fill(Compression);

                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on the first access of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ValueCompression, Builder>
        {

            protected override Db2ValueCompression CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ValueCompression(ref location);
            }
            protected override Db2ValueCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ValueCompression(text);
            }
            public override Builder CreateBuilder(Db2ValueCompression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2ValueCompression, Db2ValueCompression.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Key identifies this node type in serialized data and must not collide with the keys of
        /// other node types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2ValueCompression>
        {
            /// <summary>
            /// The unique identifier for nodes of type Db2ValueCompression.
            /// </summary>
            const long uniqueKey = 639276723740206474L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order of writes must match the reads and casts in CreateObject: Value first,
            /// then Compression.
            /// </summary>
            protected override void WriteChildren(Db2ValueCompression node, SerializerContext ctx)
            {
                ctx.Write(node.Value);

                ctx.Write(node.Compression);
            }

            protected override Db2ValueCompression CreateObject(SerializerContext ctx)
            {
                return new Db2ValueCompression(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Has no member fields, so it cannot set Value or Compression; BuildImpl either copies the
        /// origin or asks Db2Emit to build from Comments alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ValueCompression>
        {


            public Builder(Db2ValueCompression origin = null) : base(origin)
            {
            }
            public override int TypeId => Db2Constants.ValueCompression;


            protected override Db2ValueCompression BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's keywords and records the tracker token.
                    return Origin.Copy(
                            CopyTrackerToken);
                }
                try
                {
                    // Only Comments is passed, and any ArgumentNullException from Db2Emit is
                    // turned into a missing-member error.
                    return Db2Emit.Instance.ValueCompression(
                        Comments);
                }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }
        }


        ///<summary>
        ///Creates a copy of this Db2ValueCompression and replaces the specified members with new values.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public Db2ValueCompression Copy(
            ICopyTrackerTokenSource trackerTokenSource=default)
        {
            // Copies both keywords unchanged; the only argument is the tracker token source, so no
            // member can be replaced here.
            var result = Db2Emit.Instance.CreateValueCompression(
                this.Value,
                this.Compression);
            this.TrackCopy(result,trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through the replacer context before the new node is built.
            return Db2Emit.Instance.CreateValueCompression(
                ctx.Apply(this.Value),
                ctx.Apply(this.Compression));
        }

        /// <summary>
        /// Ties the node to the DB2 language-services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;
    }
}
