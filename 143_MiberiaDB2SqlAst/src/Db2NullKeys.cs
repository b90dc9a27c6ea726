/*
 * Db2NullKeys is an immutable syntax-tree node for a create-index option made of three keyword
 * children: an include/exclude keyword, a null keyword and a keys keyword. The public constructors
 * run MemberValidation first, so a normal node never holds a null child; the error-node
 * constructors leave every child null. GetSlot, the Serializer and Replace all handle the children
 * in the same order, 0 to 2. The nested Builder tracks only the include/exclude keyword. It either
 * copies an origin node through Copy or asks Db2Emit.NullKeys to create a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class Db2NullKeys : Db2Compound, Miberia.AnsiSql.AST.ISqlCreateIndexOption
    {
        /// <summary>
        /// Child slot 0, written first by the serializer and the only child that Copy and the
        /// Builder can replace.
        /// </summary>
        public readonly SqlIncludeExcludeKeyword IncludeExcludeKeyword;
        public readonly SqlKeyword Null;
        public readonly SqlKeyword Keys;
        public const string NodeName = "NullKeys";
        static NodeFactory factory;
        /// <summary>
        /// Returned only by the nested Serializer's Key property.
        /// </summary>
        const long uniqueKey = 639276723740058462L;
        [ExcludeFromCodeCoverage]
        internal Db2NullKeys(SqlIncludeExcludeKeyword includeExcludeKeyword, SqlKeyword @null, SqlKeyword keys)
            : this(Db2NullKeys.MemberValidation(includeExcludeKeyword, @null, keys) ? includeExcludeKeyword : null, @null, keys, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIncludeExcludeKeyword includeExcludeKeyword, SqlKeyword @null, SqlKeyword keys)
        {
            string result;
            if (includeExcludeKeyword is null)
            {
                result = "IncludeExcludeKeyword";
            }
            else if (@null is null)
            {
                result = "Null";
            }
            else if (keys is null)
            {
                result = "Keys";
            }
            else
            {
                result = null;
            }
            string paramName = result;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "Db2NullKeys must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2NullKeys(SqlIncludeExcludeKeyword includeExcludeKeyword, SqlKeyword @null, SqlKeyword keys, int __filler)
            : base(0)
        {
            this.IncludeExcludeKeyword = includeExcludeKeyword;
            this.Null = @null;
            this.Keys = keys;
        }

        [ExcludeFromCodeCoverage]
        internal Db2NullKeys(SqlIncludeExcludeKeyword includeExcludeKeyword, SqlKeyword @null, SqlKeyword keys, ref LocationInfo locationInfo)
            : this(ref locationInfo, Db2NullKeys.MemberValidation(includeExcludeKeyword, @null, keys) ? includeExcludeKeyword : null, @null, keys)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2NullKeys(ref LocationInfo locationInfo, SqlIncludeExcludeKeyword includeExcludeKeyword, SqlKeyword @null, SqlKeyword keys)
            : base(ref locationInfo, false)
        {
            this.IncludeExcludeKeyword = includeExcludeKeyword;
            this.Null = @null;
            this.Keys = keys;
        }

        [ExcludeFromCodeCoverage]
        protected Db2NullKeys(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2NullKeys(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2NullKeys(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected Db2NullKeys(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.NullKeys; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index maps to children in field order, and any index of 3 or more falls through
            // to the ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(IncludeExcludeKeyword);
                case 1:
                    return slot.Fill(Null);
                case 2:
                    return slot.Fill(Keys);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2NullKeys, Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public Db2NullKeys Copy(SqlIncludeExcludeKeyword includeExcludeKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateNullKeys(includeExcludeKeyword ?? IncludeExcludeKeyword, Null, Keys);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each of the three children through the replacer context and rebuilds the node
            // from the results.
            return Db2Emit.Instance.CreateNullKeys(ctx.Apply(IncludeExcludeKeyword), ctx.Apply(Null), ctx.Apply(Keys));
        }

        /// <summary>
        /// The <see cref="Factory{T, TBuilder}"/> for <see cref="Db2NullKeys"/>  nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2NullKeys, Builder>
        {
            protected override Db2NullKeys CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NullKeys(ref location);
            }

            protected override Db2NullKeys CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2NullKeys(text);
            }

            public override Builder CreateBuilder(Db2NullKeys node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Custom serializer for <see cref="Db2NullKeys"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2NullKeys>
        {
            /// <summary> Gets a unique key for the pass serialized.  </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children of the <see cref="Db2NullKeys"/> to the <see cref="SerializerContext"/>
            /// </summary>
            protected override void WriteChildren(Db2NullKeys node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write(node.IncludeExcludeKeyword);
                ctx.Write(node.Null);
                ctx.Write(node.Keys);
            }

            /// <summary>
            /// Creates an instance of Db2NullKeys
            /// </summary>
            protected override Db2NullKeys CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return children in
                // the order WriteChildren wrote them.
                return new Db2NullKeys((SqlIncludeExcludeKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Provides a mechanism for building instances of the <see cref="Db2NullKeys"/> type.  
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NullKeys>
        {
            /// <summary>
            /// The only child the builder holds; Null and Keys come from the origin on copy or from
            /// Db2Emit on a fresh build.
            /// </summary>
            SqlIncludeExcludeKeyword includeExcludeKeyword;
            /// <summary> Makes a copy of an origin node or creates a new <see cref="Builder"/>.  </summary>
            /// <remarks>
            /// If <paramref name="origin"/> is <b>null</b>, this constructor builds a new 
            /// <see cref="Builder"/> to build a node of type <see cref="Db2NullKeys"/>.
            /// <para> If copying, the copy includes all attributes of the origin node. </para>
            /// </remarks>
            /// <param name="origin"> The original <see cref="Db2NullKeys"/> node from which to obtain the info to construct a new node of the same type. </param>
            public Builder(Db2NullKeys origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Seeds the field from the origin so the getter shows the current keyword
                    // before any change.
                    this.includeExcludeKeyword = origin.IncludeExcludeKeyword;
                }
            }

            /// <summary> The unique type id of the <see cref="Db2NullKeys"/> node.  </summary>
            public override int TypeId
            {
                get { return Db2Constants.NullKeys; }
            }

            /// <summary> Gets/Sets value of type <see cref="SqlIncludeExcludeKeyword"/> which is the new value in the builder.  </summary>
            public SqlIncludeExcludeKeyword IncludeExcludeKeyword
            {
                get { return includeExcludeKeyword; }
                set
                {
                    // Null is accepted only when editing an origin, because Copy then treats null
                    // as "keep the origin's keyword".
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "IncludeExcludeKeyword value can't be null.");
                    includeExcludeKeyword = value;
                    SetModified();
                }
            }

            protected override Db2NullKeys BuildImpl()
            {
                if (Origin is not null)
                {
                    // Copies the origin, replacing only the include/exclude keyword and passing
                    // the builder's copy-tracker token.
                    return Origin.Copy(includeExcludeKeyword, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the node is built from the tracked keyword plus the
                        // builder's comments. If the keyword was never set, the
                        // ArgumentNullException this raises is turned into a missing-member
                        // exception below.
                        return Db2Emit.Instance.NullKeys(
                            includeExcludeKeyword,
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
