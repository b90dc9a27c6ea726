using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Syntax node for the NONE index option, holding a single required keyword; it also serves as
    /// a partition-by index element option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Db2NoneIndexOption : Db2Compound, Miberia.AnsiSql.AST.ISqlCreateIndexOption, IDb2PartitionByIndexElementOption
    {
        public readonly SqlKeyword None;
        public const string NodeName = "NoneIndexOption";
        static NodeFactory factory;
        const long uniqueKey = 639276723740057189L;
        [ExcludeFromCodeCoverage]
        internal Db2NoneIndexOption(SqlKeyword none)
            : this(Db2NoneIndexOption.MemberValidation(none) ? none : null, 0)
        {
        }
        
        /// <summary>
        /// The only rule is that the keyword is present; the thrown name matches the public field
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword none)
        {
            string result;
            if (none is null)
            {
                result = "None";
            }
            else
            {
                result = null;
            }
            string paramName = result;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2NoneIndexOption must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2NoneIndexOption(SqlKeyword none, int __filler)
            : base(0)
        {
            this.None = none;
        }

        [ExcludeFromCodeCoverage]
        internal Db2NoneIndexOption(SqlKeyword none, ref LocationInfo locationInfo)
            : this(ref locationInfo, Db2NoneIndexOption.MemberValidation(none) ? none : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2NoneIndexOption(ref LocationInfo locationInfo, SqlKeyword none)
            : base(ref locationInfo, false)
        {
            this.None = none;
        }

        /// <summary>
        /// Error-node constructors leave None null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NoneIndexOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2NoneIndexOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2NoneIndexOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected Db2NoneIndexOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NoneIndexOption; } }

        /// <summary>
        /// A single child at slot 0; any other index throws, consistent with SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(None);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2NoneIndexOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// There are no replaceable members, so a copy differs from this node only in copy
        /// tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2NoneIndexOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateNoneIndexOption(None);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateNoneIndexOption(ctx.Apply(None));
        }

        /// <summary>
        /// The <see cref="Factory{T, TBuilder}"/> for <see cref="Db2NoneIndexOption"/>  nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2NoneIndexOption, Builder>
        {
            protected override Db2NoneIndexOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NoneIndexOption(ref location);
            }

            protected override Db2NoneIndexOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2NoneIndexOption(text);
            }

            public override Builder CreateBuilder(Db2NoneIndexOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Custom serializer for <see cref="Db2NoneIndexOption"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2NoneIndexOption>
        {
            /// <summary> Gets a unique key for the pass serialized.  </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children of the <see cref="Db2NoneIndexOption"/> to the <see cref="SerializerContext"/>
            /// </summary>
            protected override void WriteChildren(Db2NoneIndexOption node, SerializerContext ctx)
            {
                ctx.Write(node.None);
            }

            /// <summary>
            /// Creates an instance of Db2NoneIndexOption
            /// </summary>
            protected override Db2NoneIndexOption CreateObject(SerializerContext ctx)
            {
                // Rebuilds from the single keyword written by WriteChildren, skipping validation.
                return new Db2NoneIndexOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Provides a mechanism for building instances of the <see cref="Db2NoneIndexOption"/> type.  
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NoneIndexOption>
        {
            /// <summary> Makes a copy of an origin node or creates a new <see cref="Builder"/>.  </summary>
            /// <remarks>
            /// If <paramref name="origin"/> is <b>null</b>, this constructor builds a new 
            /// <see cref="Builder"/> to build a node of type <see cref="Db2NoneIndexOption"/>.
            /// <para> If copying, the copy includes all attributes of the origin node. </para>
            /// </remarks>
            /// <param name="origin"> The original <see cref="Db2NoneIndexOption"/> node from which to obtain the info to construct a new node of the same type. </param>
            public Builder(Db2NoneIndexOption origin = null)
                : base(origin)
            {
            }

            /// <summary> The unique type id of the <see cref="Db2NoneIndexOption"/> node.  </summary>
            public override int TypeId
            {
                get { return Db2Constants.NoneIndexOption; }
            }

            /// <summary>
            /// Without an origin, the emitter supplies the keyword and only comments come from the
            /// builder.
            /// </summary>
            protected override Db2NoneIndexOption BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.NoneIndexOption(
                            Comments);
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
