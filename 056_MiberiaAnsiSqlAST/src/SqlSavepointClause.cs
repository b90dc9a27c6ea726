/*
 * Models the clause TO [SAVEPOINT] name as an immutable AST node with two required children and
 * one optional keyword. Internal constructors reject a null To or SavePointSpecifier before
 * storing anything. The optional SAVEPOINT keyword is held as an Option and may be empty.
 * Traversal, serialization and replacement all walk the children in the order To, Savepoint,
 * SavePointSpecifier. The Builder edits the optional keyword as a nullable bool and the name as a
 * member slot, then either copies the original node with those edits or asks SqlEmit for a new
 * clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.AnsiSql.AST
{
    /// <abstract> false </abstract>
    /// <summary>
    /// &lt;savepoint clause&gt; ::=
    ///TO [SAVEPOINT] sql-savepoint-specifier
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SqlSavepointClause : SqlCompound, ISqlRollbackOption
    {
        /// <summary>
        /// Required keyword; Copy and the Builder never change it.
        /// </summary>
        public readonly SqlKeyword To;
        /// <summary>
        /// Present only when the SAVEPOINT keyword appears. No validation applies to it.
        /// </summary>
        public readonly Option<SqlKeyword> Savepoint;
        /// <summary>
        /// Required name of the savepoint. The Builder and Copy can replace it but never clear it.
        /// </summary>
        public readonly SqlName SavePointSpecifier;
        public const string NodeName = "SavepointClause";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this to identify the node type in serialized data. Data written
        /// under one value cannot be matched to a different one.
        /// </summary>
        private const long @uniqueKey = 639276723486387716L;

        /// <summary>
        /// Validation covers only To and SavePointSpecifier; the optional keyword passes straight
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointClause(SqlKeyword to, Option<SqlKeyword> savepoint, SqlName savePointSpecifier) : this(MemberValidation(to, savePointSpecifier) ? to : null, savepoint, savePointSpecifier, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword to, SqlName savePointSpecifier)
        {
            // Checks run in declaration order, so when both values are null the exception names
            // To.
            string missingMember = to == null ? "To" : 
                                   savePointSpecifier == null ? "SavePointSpecifier" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlSavepointClause must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Stores all three values unchecked. The int parameter only selects this overload, which
        /// the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointClause(SqlKeyword to, Option<SqlKeyword> savepoint, SqlName savePointSpecifier, int __filler) : base(0)
        {
            To = to;
            Savepoint = savepoint;
            SavePointSpecifier = savePointSpecifier;
        }

        /// <summary>
        /// Validates like the constructor above but keeps the source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSavepointClause(SqlKeyword to, Option<SqlKeyword> savepoint, SqlName savePointSpecifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(to, savePointSpecifier) ? to : null, savepoint, savePointSpecifier)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointClause(ref LocationInfo locationInfo, SqlKeyword to, Option<SqlKeyword> savepoint, SqlName savePointSpecifier) : base(ref locationInfo, false)
        {
            To = to;
            Savepoint = savepoint;
            SavePointSpecifier = savePointSpecifier;
        }

        /// <summary>
        /// Error-capable constructor for subclasses; none of the three members is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSavepointClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node from raw text atoms, built by NodeFactory with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError forced to true and no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSavepointClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSavepointClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.SavepointClause; } }

        /// <summary>
        /// Slots 0 to 2 follow source order. Slot 1 is filled through the Option itself rather than
        /// slot.Fill, and any index outside 0..2 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(To);
                case 1: return Savepoint.Fill(ref slot);
                case 2: return slot.Fill(SavePointSpecifier);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSavepointClause, SqlSavepointClause.Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// To is always kept. savepoint has three states: null keeps the current Option, true makes
        /// a new keyword from Keyword.Savepoint, and false gives Option.Empty. A null specifier
        /// keeps the current name. For example, on TO SAVEPOINT sp, Copy(false) gives TO sp.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSavepointClause Copy(bool? savepoint = null, SqlName savePointSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSavepointClause(to: this.To, savepoint: savepoint == null ? this.Savepoint : savepoint == true ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Savepoint : Option.Empty, savePointSpecifier: savePointSpecifier ?? this.SavePointSpecifier);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, including the optional keyword.
            return SqlEmit.Instance.CreateSavepointClause(ctx.Apply<SqlKeyword>(this.To), ctx.Apply<SqlKeyword>(this.Savepoint), ctx.Apply<SqlName>(this.SavePointSpecifier));
        }

        /// <summary>
        /// Represents the SavepointClause AST node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSavepointClause, SqlSavepointClause.Builder>
        {
            /// <summary>
            /// Both overloads produce error nodes through the matching error constructors.
            /// </summary>
            protected override SqlSavepointClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSavepointClause(ref location);
            }

            protected override SqlSavepointClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSavepointClause(text);
            }

            public override SqlSavepointClause.Builder CreateBuilder(SqlSavepointClause node)
            {
                return new SqlSavepointClause.Builder(node);
            }
        }
        /// <summary>
        /// The SavepointClause node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSavepointClause>
        {
            public override long Key => SqlSavepointClause.@uniqueKey;

            /// <summary>
            /// The write order must match CreateObject: To, then the Option through its own
            /// Serialize, then the name.
            /// </summary>
            protected override void WriteChildren(SqlSavepointClause node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.To);
                node.Savepoint.Serialize(ctx);
                ctx.Write<SqlName>(node.SavePointSpecifier);
            }

            protected override SqlSavepointClause CreateObject(SerializerContext ctx)
            {
                // Reads in the written order, with the Option through Option<SqlKeyword>.Read,
                // into the non-validating constructor.
                return new SqlSavepointClause((SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SavepointClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlSavepointClause>
        {
            /// <summary>
            /// Null leaves the keyword choice as it is, while true or false add or drop it, with
            /// the same meaning as in Copy.
            /// </summary>
            private bool? savepoint;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> savePointSpecifier;

            public Builder(SqlSavepointClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Sets true only when the origin has the keyword; otherwise the field stays
                    // null. Copy treats null as keeping the keyword absent, so an origin of TO sp
                    // builds back to TO sp.
                    if (origin.Savepoint.HasValue)
                    {
                        savepoint = origin.Savepoint.HasValue;
                    }
                    savePointSpecifier.Value = origin.SavePointSpecifier;
                }
            }

            public override int TypeId => SqlConstants.SavepointClause;

            /// <summary>
            /// Savepoint
            /// </summary>
            public bool? Savepoint
            {
                get
                {
                    return savepoint;
                }
                // Marks the builder modified on every set, with no comparison to the old value.
                set
                {
                    savepoint = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// SavePointSpecifier
            /// </summary>
            public SqlName SavePointSpecifier
            {
                get
                {
                    return savePointSpecifier.Value;
                }
                // Null is rejected when set, so a present name cannot be cleared through this
                // property.
                set
                {
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"{nameof(SqlSavepointClause.Builder.SavePointSpecifier)} value can't be null.");
                    }

                    savePointSpecifier.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the name, created through the given factory and stored
            /// in the same member slot.
            /// </summary>
            public TBuilder GetSavePointSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.savePointSpecifier);
            }

            /// <summary>
            /// Attaches a nested builder for the name in place of a finished node.
            /// </summary>
            public void SetSavePointSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.savePointSpecifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSavePointSpecifierSlot()
            {
                // The static lambda returns the field by reference, so the proxy edits this
                // builder's member directly.
                return CreateMemberProxy<SqlSavepointClause.Builder, SqlName>(this, static (SqlSavepointClause.Builder builder) => ref builder.savePointSpecifier);
            }

            /// <summary>
            /// With an origin, edits go through Copy, so To is reused from the origin. Without one,
            /// SqlEmit builds the clause from the name, the optional flag and the builder's
            /// Comments; the builder supplies no To.
            /// </summary>
            protected override SqlSavepointClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(savepoint, savePointSpecifier.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.SavepointClause(savePointSpecifier.GetValue(), savepoint, Comments);
                }
                catch (ArgumentNullException argumentException)
                {
                    // A null name surfacing as ArgumentNullException from SqlEmit is converted by
                    // GetMissingMemberException.
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
