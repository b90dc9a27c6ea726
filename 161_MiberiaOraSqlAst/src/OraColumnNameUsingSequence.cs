/*
 * Represents a comma-separated list of column-name and policy items as a syntax-tree node. Its one
 * child is the whole sequence, items and separators together. It has the same construction routes
 * as the single item: validating constructors, error constructors, the serializer, and a Builder
 * that finishes through OraEmit. Its Builder can hold the list either as a finished sequence or as
 * a SequenceBuilder created on demand. Which form is used at build time depends on the order of
 * calls.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;


    public class OraColumnNameUsingSequence : OraCompound
    {			
        /// <summary>
        /// The only slot. It holds OraColumnNameUsingItem elements with SqlComma separators, and is
        /// null only on error nodes.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> Items;

        /// <summary>
        /// The null check runs inside the constructor initializer, before the base constructor. An
        /// empty sequence is not null, so it passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraColumnNameUsingSequence(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items)
            : this(MemberValidation(items) ? items: default(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma>), 0)
        {
		}

        /// <summary>
        /// Returns true only so it can sit inside the constructor initializer; a null sequence
        /// throws ArgumentNullException naming Items.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items)
        {
			{
				var paramName = items == null? nameof(Items) : null;
				if (paramName != null)
					throw new System.ArgumentNullException(paramName, $"{nameof(OraColumnNameUsingSequence)} must not contain null members.");
			}
			return true;
        }

        /// <summary>
        /// This overload does no null check. The int parameter is never read; it only selects this
        /// overload, and the serializer's CreateObject relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingSequence(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items, int __filler)
            : base(0)
        {
            this.Items = items;
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraColumnNameUsingSequence(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(items) ? items: default(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma>))
        {
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingSequence(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items)
            : base(ref locationInfo, false)
        {
            this.Items = items;
		}
		
        /// <summary>
        /// This constructor and the next three leave Items unset. NodeFactory uses the
        /// single-location and text forms to make error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
		}		
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraColumnNameUsingSequence(Sequence<PlainAtom> text)
            : base(text)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraColumnNameUsingSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraColumnNameUsingSequence(PlainAtom node)
            : base(node)
        {
        }
		

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ColumnNameUsingSequence;

        /// <summary>
        /// The sequence fills slot 0 itself, so it decides how its elements and separators are
        /// exposed. Any index other than 0 throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			if(index == 0)
				return this.Items.Fill(ref slot);
			throw new System.ArgumentException("Index out of bounds"); ;
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraColumnNameUsingSequence, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        static NodeFactory factory;			

        /// <summary>
        /// Passing null keeps the existing sequence. The copy is a new node from OraEmit,
        /// registered with TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraColumnNameUsingSequence Copy(Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = OraEmit.Instance.CreateColumnNameUsingSequence(items ?? this.Items);
            this.TrackCopy(result, trackerTokenSource);
            return result;
		}

        /// <summary>
        /// The replacer is applied to the sequence as a single value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateColumnNameUsingSequence(ctx.Apply(this.Items));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraColumnNameUsingSequence, Builder>
        {
            protected override OraColumnNameUsingSequence CreateErrorNode(ref LocationInfo location)
                => new OraColumnNameUsingSequence(ref location);
			
            protected override OraColumnNameUsingSequence CreateErrorNode(Sequence<PlainAtom> text)
                => new OraColumnNameUsingSequence(text);
			
            public override Builder CreateBuilder(OraColumnNameUsingSequence node)
                => new Builder(node);
        }
	
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraColumnNameUsingSequence>
        {
			public override long Key => uniqueKey;
			
            /// <summary>
            /// Delegates to the sequence's own serialization. CreateObject reads it back with
            /// Sequence.Read and rebuilds the node without the null check.
            /// </summary>
            protected override void WriteChildren(
                OraColumnNameUsingSequence node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
				node.Items.Serialize(ctx);
			}

            protected override OraColumnNameUsingSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new OraColumnNameUsingSequence(
                    Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                    0);
				
        }

        public const string NodeName = "ColumnNameUsingSequence";

        const long uniqueKey = 639276723778785531L;

        /// <summary>
        /// Holds the list in two forms: items, a finished sequence, and itemsBuilder, an editable
        /// one created on demand.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraColumnNameUsingSequence>
        {
            Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> items;
            Zenletia.Common.AST.SequenceBuilder<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> itemsBuilder;

            /// <summary>
            /// Seeding from a node copies only its sequence. No SequenceBuilder exists until
            /// ItemsBuilder is first read.
            /// </summary>
            public Builder(OraColumnNameUsingSequence origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.items= origin.Items;
                }
            }
			
            public override int TypeId => OraConstants.ColumnNameUsingSequence;

            /// <summary>
            /// Created on first read from the current items, then cached. Edits made through it are
            /// not visible through the Items getter.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> ItemsBuilder
                => this.itemsBuilder ?? (this.itemsBuilder = this.CreateSequenceBuilder(this.items));

            public Zenletia.Common.AST.Sequence<OraColumnNameUsingItem, Miberia.AnsiSql.AST.SqlComma> Items
            {
				// Assigning a sequence marks the builder modified and drops any SequenceBuilder,
				// discarding edits made through it. For example: read ItemsBuilder, add an item,
				// then set Items to s; the build uses s without the added item.
				set
				{
					this.items = value;
					this.SetModified();
					this.itemsBuilder = null;
				}
				
                get => this.items;
            }


            /// <summary>
            /// A SequenceBuilder that exists takes precedence: its Build result is used, and items
            /// is used only when none was created. With an origin, the result goes through
            /// Origin.Copy. Otherwise OraEmit builds it, and an ArgumentNullException from that
            /// call is rethrown through GetMissingMemberException.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraColumnNameUsingSequence BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(this.itemsBuilder?.Build() ?? this.items, CopyTrackerToken);

                try
                {
                    return Miberia.Ora.Sql.Ast.OraEmit.Instance.ColumnNameUsingSequence(this.itemsBuilder?.Build() ?? this.items);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }	
}
