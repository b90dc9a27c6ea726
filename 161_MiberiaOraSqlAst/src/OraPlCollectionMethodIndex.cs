/*
 * An immutable syntax-tree node for the PL collection method index form, holding four children in
 * source order: an opening punctuator, a name, a closing punctuator and a dot operator. The tree
 * walker reaches the children by slot index 0 to 3, and the serializer writes and reads them in
 * that same order. Copy and Replace rebuild the node through the emit singleton. The nested
 * builder edits only the name and takes the punctuation from an origin node when one is given. The
 * public-facing constructors reject null members, while the error constructors build nodes from a
 * location or from raw text and leave the children unset.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    // PlCollectionMethodIndex: '(' Name ')' '.'
    public class OraPlCollectionMethodIndex : SqlCompound
    {
        public readonly SqlPunctuator Lpar;

        public readonly SqlName Name;

        public readonly SqlPunctuator Rpar;

        public readonly SqlOperator Dot;
        
        #region Constants

        public const string NodeName = "PlCollectionMethodIndex";
        /// <summary>
        /// Filled by the static constructor from the language services token. Each instance
        /// constructor reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the serializer's Key, which tags this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780325055L;
        #endregion

        #region Abstract members

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlCollectionMethodIndex;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order, so slot 0 is Lpar and slot 3 is Dot. SlotCount must stay
            // equal to the number of cases here, because any other index, negative ones included,
            // throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(Name);
                case 2:
                    return slot.Fill(Rpar);
                case 3:
                    return slot.Fill(Dot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        #endregion

        #region Node Factory

        static OraPlCollectionMethodIndex()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCollectionMethodIndex, OraPlCollectionMethodIndex.Builder>
        {
            /// <summary>
            /// Error nodes are made with the location-only constructor, which marks the node as an
            /// error and leaves all four children null.
            /// </summary>
            protected override OraPlCollectionMethodIndex CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCollectionMethodIndex(ref location);
            }

            /// <summary>
            /// Error nodes made from raw text also leave all four children unset.
            /// </summary>
            protected override OraPlCollectionMethodIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCollectionMethodIndex(text);
            }

            public override OraPlCollectionMethodIndex.Builder CreateBuilder(OraPlCollectionMethodIndex node)
            {
                return new OraPlCollectionMethodIndex.Builder(node);
            }
        }

        /// <summary>
        /// Created lazily on the first read of Factory. The null check is not locked, so concurrent
        /// first reads can each create an instance, and the last assignment is the one kept.
        /// </summary>
        private static OraPlCollectionMethodIndex.NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPlCollectionMethodIndex, Builder> Factory
        {
            get
            {
                return
                    factory ?? (factory = new OraPlCollectionMethodIndex.NodeFactory());
            }
        }
        #endregion

        #region Serialization

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCollectionMethodIndex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraPlCollectionMethodIndex node, SerializerContext ctx)
            {
				// Reads in CreateObject are positional and cast to fixed types, so this write
				// order must match that read order exactly.
				ctx.Write(node.Lpar);
				ctx.Write(node.Name);
				ctx.Write(node.Rpar);
				ctx.Write(node.Dot);
            }

            protected override OraPlCollectionMethodIndex CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the filler constructor, which skips MemberValidation, so
                // deserialized children are stored without a null check.
                return new OraPlCollectionMethodIndex(
						(SqlPunctuator)ctx.Read(),
						(SqlName)ctx.Read(),
						(SqlPunctuator)ctx.Read(),
						(SqlOperator)ctx.Read(),
						0
                    );
            }
        }

        #endregion

        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCollectionMethodIndex>
        {
			#region members

			/// <summary>
			/// The builder has no members for the parentheses or the dot. Those come from the
			/// origin node through Copy in BuildImpl.
			/// </summary>
			private BaseBuilder.Member<SqlName> name;
			#endregion

            public Builder(OraPlCollectionMethodIndex origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the name from the origin so that a builder with no changes rebuilds
                    // the same name.
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return OraConstants.PlCollectionMethodIndex; } }


			#region props

			public SqlName Name
			{
				set
				{
				    // A null name fails right away with an ArgumentNullException for "value",
				    // instead of failing later at build time.
				    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
				}
				get
				{
				    return name.Value;
				}
			}
			#endregion

			#region Getter methods

			public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlName
				where TBuilder :  BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);

            }

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
			    name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
			    // The lambda returns the builder's name field by reference, so the proxy reads and
			    // writes the same member that Name and the builder setters use.
			    return CreateMemberProxy<OraPlCollectionMethodIndex.Builder, SqlName>(this, builder => ref builder.name);
			}
			#endregion

           
            #region Build Method

            protected override OraPlCollectionMethodIndex BuildImpl()
            {
                // With an origin, only the name is replaced: Copy keeps the origin's Lpar, Rpar
                // and Dot and records the copy under CopyTrackerToken.
                if (this.Origin != null)
                {
                    return Origin.Copy(
						name.GetValue(), CopyTrackerToken);
                }

                // Without an origin, the emit creates the node from the name and the builder's
                // comments. An ArgumentNullException raised there is converted by
                // GetMissingMemberException and thrown in its place.
                try
                {
                    return OraEmit.Instance.PlCollectionMethodIndex(
                        name.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion

        #region Copy/Replace/Factory methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCollectionMethodIndex Copy(SqlName name = null,
                                       ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emit = OraEmit.Instance;
            // A null name argument keeps the current name, so Copy() with no arguments produces a
            // node with the same four children.
            var result = emit.CreatePlCollectionMethodIndex(
                               this.Lpar,
                               name ?? this.Name,
                               this.Rpar,
                               this.Dot
            );
            // Records the link between this node and the result under the given token source,
            // which may be null.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var emit = OraEmit.Instance;
            // Each of the four children passes through ctx.Apply in slot order before a new node
            // is created from the results.
            return emit.CreatePlCollectionMethodIndex(
                ctx.Apply(Lpar),
                ctx.Apply(Name),
                ctx.Apply(Rpar),
                ctx.Apply(Dot)
            );
        }
		#endregion
        #region Node Factories

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodIndex(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, SqlOperator dot)
            : this(MemberValidation(lpar, name, rpar, dot) ? lpar : null, name, rpar, dot, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, SqlOperator dot)
        {
            // The first null child is reported, checked in the order Lpar, Name, Rpar, Dot. For
            // example, if both name and dot are null, the exception names "Name".
            string paramName =
            lpar == null ? "Lpar" :
            name == null ? "Name" :
            rpar == null ? "Rpar" :
            dot == null ? "Dot" :
			null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraPlCollectionMethodIndex must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodIndex(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, SqlOperator dot, int __filler)
            : base(0)
        {
            _ = InitToken;
			this.Lpar = lpar;
			this.Name = name;
			this.Rpar = rpar;
			this.Dot = dot;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCollectionMethodIndex(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, SqlOperator dot, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, name, rpar, dot) ? lpar : null, name, rpar, dot)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodIndex(ref LocationInfo locationInfo,
            SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, SqlOperator dot)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
			this.Lpar = lpar;
			this.Name = name;
			this.Rpar = rpar;
			this.Dot = dot;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCollectionMethodIndex(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCollectionMethodIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCollectionMethodIndex(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			// Ties this node to the Ora language services, the same source that supplies
			// InitToken.
			get { return OraLanguageServices.Instance; }
		}

        #endregion

    }
}
