using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the presence of the UNIQUE constexpression in the CREATE INDEX DDL command
    /// </summary>
    public class SqlIndexOption : SqlCreateIndexProperties
    {
        /// <summary>
        /// Never null on the validating constructors; the serialization constructor assigns
        /// whatever was read.
        /// </summary>
        public readonly SqlKeyword Unique;

        public const string NodeName = "IndexOption";

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlIndexOption( SqlKeyword unique )
            : this( MemberValidation(unique) ? unique : null, 0 )
        {}
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword unique)
        {
            // The parameter name "Unique" is what ends up in the exception message for a missing
            // keyword.
            if (unique == null)
				throw new System.ArgumentNullException("Unique", "SqlIndexOption must not contain null members.");
            
            return true;
        }
        
        /// <summary>
        /// Do not use this constructor, it's only intended for the serialization interface.
        /// This constructor initializes the member fields with a given value.
        /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexOption(SqlKeyword unique, int __filler) : base(0)

        {
            this.Unique = unique;
        }

        /// <summary>
        /// Initializes a new instance of this node with additional location information.
        /// </summary>
        /// <remarks>
        /// Do not use this constructor.
        /// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlIndexOption(SqlKeyword unique, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unique) ? unique : null)
        {}
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexOption( ref LocationInfo locationInfo, SqlKeyword unique )
            : base(ref locationInfo, false)

        {
            this.Unique = unique;
        }

        /// <summary>
        /// Initializes a new instance of this node with additional location information
        /// + and a value indicating if it is an error node.
        /// </summary>
        /// <remarks>
        /// You should not use this constructor.
        /// Instead use the <see cref="CreateErrorNode(Sequence{PlainAtom})"/> method.
        /// </remarks>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
            
        {
        }

        /// <summary>
        /// Do not use this constructor, it's only intended for the builder's error node interface.
        /// Initializes a new instance of <see cref="SqlIndexOption"/> set as an error node.
        /// </summary>
        /// <param name="text">The text that was consumed when the error node was begin built.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlIndexOption(Sequence<PlainAtom> text)
			: base(text)
            
        {
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlIndexOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlIndexOption(PlainAtom node) : base(node)
        {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
        {
            get { return SqlConstants.IndexOption; }
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
            
        {
            // Only one slot exists, the UNIQUE keyword, matching SlotCount of 1.
            if (index == 0)
                return slot.Fill(Unique);

            throw new System.ArgumentException("Index out of bounds");
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 1; }
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlIndexOption, Builder> Factory
        {
            // Lazily created without locking; concurrent first access may create more than one
            // NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlIndexOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy always reuses this node's keyword, since Copy takes no member overrides.
            var node = SqlEmit.Instance.CreateIndexOption(this.Unique);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
        {
            // Passing the keyword through the replacer lets a replacement keyword substitute for
            // the original one.
            return SqlEmit.Instance.CreateIndexOption(ctx.Apply(Unique));
        }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlIndexOption, Builder>
		{
			protected override SqlIndexOption CreateErrorNode(ref LocationInfo location)
			{
				return new SqlIndexOption(ref location);
			}
			protected override SqlIndexOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlIndexOption(text);
			}
			public override Builder CreateBuilder(SqlIndexOption node)
            {
               return new Builder(node);
            }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlIndexOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SqlIndexOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Writes the single child; CreateObject must read exactly one object back in the
				// same position.
				ctx.Write(node.Unique);
			}

			protected override SqlIndexOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The read object is cast to SqlKeyword, so data of another type throws
				// InvalidCastException here.
				return new SqlIndexOption((SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Identifies this node type in serialized data; changing it makes previously written data
		/// unreadable as this node.
		/// </summary>
		const long uniqueKey = (long)639276723485215884L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlIndexOption>
        {
			public Builder( SqlIndexOption origin = null )
                : base( origin )
            {
            }

            public override int TypeId
            {
                get { return SqlConstants.IndexOption; }
            }

			protected override SqlIndexOption BuildImpl()
            {
                // With an origin, the builder holds no member state of its own, so building is a
                // plain copy.
                if ( Origin != null ) 
                    return Origin.Copy(
						trackerTokenSource: CopyTrackerToken);

                try
                {
                    // Without an origin, only the builder's comments are passed; the emitter
                    // supplies the node's content.
                    return SqlEmit.Instance.IndexOption(
                        this.Comments);
                }
                catch( System.ArgumentNullException e )
                {
                    throw GetMissingMemberException( e );
                }
            }
		}
    }
}
