/*
 * Represents a prefix-compression choice made of a single keyword, as a syntax-tree node that
 * specialises OraPrefixCompression. It has the same construction routes as the other nodes:
 * validating constructors, error constructors, the serializer, and a Builder that finishes through
 * OraEmit. The keyword is its only content, so Copy takes no replacement values. The Builder holds
 * no members of its own; its BuildImpl passes only comments to OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;


    public class OraPrefixCompressionNoCompress : OraPrefixCompression
    {			
        /// <summary>
        /// The only child. It is null only on error nodes.
        /// </summary>
        public readonly OraKeyword Nocompress;

        /// <summary>
        /// The check runs in the constructor initializer, so a null keyword throws
        /// ArgumentNullException naming Nocompress before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrefixCompressionNoCompress(OraKeyword nocompress)
            : this(MemberValidation(nocompress) ? nocompress: default(OraKeyword), 0)
        {
		}

        /// <summary>
        /// Returns true only so it can be used inside a constructor-initializer expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword nocompress)
        {
			{
				var paramName = nocompress == null? nameof(Nocompress) : null;
				if (paramName != null)
					throw new System.ArgumentNullException(paramName, $"{nameof(OraPrefixCompressionNoCompress)} must not contain null members.");
			}
			return true;
        }

        /// <summary>
        /// This overload does no null check. The int parameter is never read; it only picks this
        /// overload, which the serializer uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrefixCompressionNoCompress(OraKeyword nocompress, int __filler)
            : base(0)
        {
            this.Nocompress = nocompress;
		}
		
        /// <summary>
        /// Validates, then records the source location through the protected overload below, with
        /// the error flag false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrefixCompressionNoCompress(OraKeyword nocompress, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nocompress) ? nocompress: default(OraKeyword))
        {
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrefixCompressionNoCompress(ref LocationInfo locationInfo, OraKeyword nocompress)
            : base(ref locationInfo, false)
        {
            this.Nocompress = nocompress;
		}
		
        /// <summary>
        /// This constructor and the next three leave Nocompress unset. NodeFactory uses the
        /// single-location and text forms to make error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrefixCompressionNoCompress(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
		}		
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrefixCompressionNoCompress(Sequence<PlainAtom> text)
            : base(text)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrefixCompressionNoCompress(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrefixCompressionNoCompress(PlainAtom node)
            : base(node)
        {
        }
		

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PrefixCompressionNoCompress;

        /// <summary>
        /// Index 0 is the only slot and yields the keyword; any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			if(index == 0)
				return slot.Fill(this.Nocompress);
			throw new System.ArgumentException("Index out of bounds"); ;
		}
		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
		
        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPrefixCompressionNoCompress, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        static NodeFactory factory;			

        /// <summary>
        /// Always reuses this node's keyword. The copy is a new node from OraEmit, registered with
        /// TrackCopy against this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPrefixCompressionNoCompress Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = OraEmit.Instance.CreatePrefixCompressionNoCompress(this.Nocompress);
            this.TrackCopy(result, trackerTokenSource);
            return result;
		}

        /// <summary>
        /// Unlike Copy, this lets the replacer swap the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreatePrefixCompressionNoCompress(ctx.Apply(this.Nocompress));

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPrefixCompressionNoCompress, Builder>
        {
            protected override OraPrefixCompressionNoCompress CreateErrorNode(ref LocationInfo location)
                => new OraPrefixCompressionNoCompress(ref location);
			
            protected override OraPrefixCompressionNoCompress CreateErrorNode(Sequence<PlainAtom> text)
                => new OraPrefixCompressionNoCompress(text);
			
            public override Builder CreateBuilder(OraPrefixCompressionNoCompress node)
                => new Builder(node);
        }
	
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraPrefixCompressionNoCompress>
        {
			public override long Key => uniqueKey;
			
            /// <summary>
            /// Writes the keyword alone. CreateObject reads it back and uses the unvalidated
            /// constructor, so a null read is kept as it is.
            /// </summary>
            protected override void WriteChildren(
                OraPrefixCompressionNoCompress node,
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
				ctx.Write(node.Nocompress);
			}

            protected override OraPrefixCompressionNoCompress CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new OraPrefixCompressionNoCompress(
                    ctx.Read<OraKeyword>(),
                    0);
				
        }

        public const string NodeName = "PrefixCompressionNoCompress";

        const long uniqueKey = 639276723778780664L;

        /// <summary>
        /// Has no fields: nothing is editable here beyond what the base builder keeps, such as
        /// Comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrefixCompressionNoCompress>
        {
            public Builder(OraPrefixCompressionNoCompress origin = null)
                : base(origin)
            {
            }
			
            public override int TypeId => OraConstants.PrefixCompressionNoCompress;

            /// <summary>
            /// With an origin, returns a plain Copy of it, so any comments set on this builder are
            /// not used on that path. Without an origin, OraEmit builds the node from the comments
            /// alone, and an ArgumentNullException from that call is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraPrefixCompressionNoCompress BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return Miberia.Ora.Sql.Ast.OraEmit.Instance.PrefixCompressionNoCompress(this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }	
}
