using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents InternalOrExternal of a TablePartitionDescription
    /// <code>OraTablePartitionInternalExternalItem</code> represents the following portion of the syntax:
    /// <code>
    /// TablePartitionInternalExternalItem ::= InternalOrExternal
    /// </code>
    /// </summary>
    /// <example>
    /// <see cref="NodeName"/> example:
    /// <code>
    /// <![CDATA[
    /// PARTITION date_ranged VALUES LESS THAN (MAXVALUE) 
    /// INTERNAL (PARALLEL (DEGREE 2))
    /// or
    /// EXTERNAL
    /// ]]>
    /// </code>
    /// which translates to instances of <code>OraTablePartitionInternalExternalItem</code>:
    /// <code>
    /// new Ast.OraTablePartitionInternalExternalItem(OraInternalExternalKeyword.Internal),
    /// or
    /// new Ast.OraTablePartitionInternalExternalItem(OraInternalExternalKeyword.External)
    /// </code>
	/// </example>
	/// <remarks>An instance of this class can be obtained by using the builder,
	/// <see cref="Builder"/> this class includes all the necessary enums for instantiation
	/// The <see cref="OraEmit"/> class can be used to generate this node type (among others)
	/// and its sub-types.
	/// </remarks>
	public class OraTablePartitionInternalExternalItem : OraTablePartitionDescriptionItem
	{
		#region Properties
		/// <summary>
		/// This property has been automatically generated.		
		/// 			Will map to:
		///			
		///			InternalOrExternal:
		///			'Internal' | 'External'
		/// 
		/// The type of this property is <see cref="OraInternalExternalKeyword"/>.
		/// </summary>
		public readonly OraInternalExternalKeyword InternalOrExternal;
		#endregion
		#region Public Fields
		/// <summary>
		/// A string to represent the name of this node.
		/// </summary>
		/// <example>
		/// For example, this is used by the serializer as the node name.
		/// </example>
		public const string NodeName = "TablePartitionInternalExternalItem";
		#endregion
		#region Constructors		
        /// <summary>
        /// Initializes a new <see cref="OraTablePartitionInternalExternalItem"/> instance with each param corresponding to each of its 
        /// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="internalOrExternal">
		/// This param will become the value of the <see cref="InternalOrExternal"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionInternalExternalItem(OraInternalExternalKeyword internalOrExternal)
		 : this(MemberValidation(internalOrExternal) ? internalOrExternal : null, 0)
		{ }
		
        /// <summary>
        /// A helper function to ensure no null values are passed to any nonnull type members.        
        /// </summary>
        /// <returns>
        /// <code>true</code> indicates that validation passed.
        /// </returns>
		/// <exception cref="ArgumentNullException">
		/// An <see cref="ArgumentNullException"/> is throw whenever a member of type <see cref="Ast.OraInternalExternalKeyword"/> is null.
		/// Not all members will be evaluated in any single invocation; execution
		/// will terminate during the first invocation that fails.
		/// </exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraInternalExternalKeyword internalOrExternal)
		{
			// The keyword is a reference type, so a null check applies; it runs before any base
			// constructor work happens.
			if (internalOrExternal == null)
			{ throw new ArgumentNullException("InternalOrExternal", "OraTablePartitionInternalExternalItem must not contain null members."); }
			return true;
		}
		
		
		/// <summary>
		/// Protected constructor (prevents additional filler parameter).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInternalExternalItem(OraInternalExternalKeyword internalOrExternal, int __filler)
		 : base(0)
		{
			// Assigned without a null check; the serializer and the validating constructor both
			// reach here.
			this.InternalOrExternal = internalOrExternal;
		}
		#endregion
		#region Other Constructors
		/// <summary>
		/// Initializes a new <see cref="OraTablePartitionInternalExternalItem"/> instance with each param corresponding to each of its 
		/// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="internalOrExternal">
		/// This param will become the value of the <see cref="InternalOrExternal"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionInternalExternalItem(OraInternalExternalKeyword internalOrExternal, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(internalOrExternal) ? internalOrExternal : null)
		{ }
		
		/// <summary>
		/// This constructor is used when the text is tracked
		/// </summary>
		/// <param name="locationInfo">
		/// This param will become the value of the <code>OraTablePartitionInternalExternalItem.PlainAtoms</code> property.
		/// </param>
        /// <param name="internalOrExternal">
        /// This param will become the value of the <see cref="InternalOrExternal"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInternalExternalItem(ref LocationInfo locationInfo, OraInternalExternalKeyword internalOrExternal)
			: base(ref locationInfo, false)
		{
			// Assigned without a check; the internal overload validates first.
			this.InternalOrExternal = internalOrExternal;
		}

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInternalExternalItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionInternalExternalItem(Sequence<PlainAtom> text)
			: base(text)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionInternalExternalItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInternalExternalItem(PlainAtom node): base(node) { }

		#endregion
		#region Overrides

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TablePartitionInternalExternalItem; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// One child at index 0; other indexes throw, in line with SlotCount of 1.
			if (index == 0)
			{ return slot.Fill(InternalOrExternal); }
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		#endregion
		#region Factory and Builder
        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; changing it would stop previously serialized trees
        /// from reading back as this type.
        /// </summary>
        private const long uniqueKey = 639276723778930310L;

        /// <summary>
        /// A Factory to generate <see cref="OraTablePartitionInternalExternalItem"/>s or <see cref="Builder"/>s.
        /// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraTablePartitionInternalExternalItem, Builder> Factory
        {
            // Created lazily on first access to Factory; the null check is not locked.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node; a null keyword keeps the current <see cref="InternalOrExternal"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionInternalExternalItem Copy(OraInternalExternalKeyword internalOrExternal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is reused, not copied, and a null argument falls back to the current
            // value.
            OraTablePartitionInternalExternalItem copy = OraEmit.Instance.CreateTablePartitionInternalExternalItem(internalOrExternal ?? InternalOrExternal);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionInternalExternalItem(ctx.Apply<OraInternalExternalKeyword>(InternalOrExternal));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionInternalExternalItem, Builder>
        {
            protected override OraTablePartitionInternalExternalItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionInternalExternalItem(ref location);
            }

            protected override OraTablePartitionInternalExternalItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionInternalExternalItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionInternalExternalItem node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionInternalExternalItem>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTablePartitionInternalExternalItem node, SerializerContext ctx)
            {   
                // Writes only the keyword; CreateObject reads it back in the same order.
                ctx.Write(node.InternalOrExternal);
            }

            protected override OraTablePartitionInternalExternalItem CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips validation, so a null read back from the stream is
                // stored as is.
                return new OraTablePartitionInternalExternalItem((OraInternalExternalKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A Builder being used to create instances of parent type <see cref="OraTablePartitionInternalExternalItem"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraTablePartitionInternalExternalItem>
        {
			#region Members
			/// <summary>
			/// A plain field rather than a Member, since the keyword has no child builder.
			/// </summary>
			private OraInternalExternalKeyword internalOrExternal;

			public OraInternalExternalKeyword InternalOrExternal
			{
				get { return internalOrExternal; }
				set
				{
					// Null is allowed when an origin exists, because BuildImpl then copies the
					// origin and a null keyword keeps the origin's value.
					if(Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "InternalOrExternal value can't be null.");
					}
					this.internalOrExternal = value;
					// Marks the builder as changed even when the value set equals the current one.
					SetModified();
				}
			}
			#endregion

			#region Constructors
			public Builder(OraTablePartitionInternalExternalItem origin = null)
				: base(origin)
			{
				if(origin != null) 
				{
					this.internalOrExternal = origin.InternalOrExternal;
				}
			}
			#endregion
			#region Overrides
			public override int TypeId
			{
				get { return OraConstants.TablePartitionInternalExternalItem; }
			}
									
			#endregion
			#region Non-Public Members
			protected override OraTablePartitionInternalExternalItem BuildImpl()
			{
				// With an origin, the result is always the origin's Copy, which yields this node
				// type, so the factory path below runs only without an origin.
				if(Origin?.Copy(internalOrExternal, CopyTrackerToken) is OraTablePartitionInternalExternalItem copy)
				{
					return copy;
				} 					
				try
				{
					// Without an origin, an unset keyword is null and the factory's
					// ArgumentNullException becomes a missing-member error.
					return OraEmit.Instance.TablePartitionInternalExternalItem(internalOrExternal);
				}
				catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
			#endregion
		}
		#endregion
    }
}
