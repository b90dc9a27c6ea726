/*
 * Models the BeginDialogWith node as an immutable syntax node: a required WITH keyword followed by
 * a sequence of TSqlBeginDialogWithElement children. The internal constructors check both members
 * for null and then hand off to protected constructors that only set fields; the serializer and
 * the error paths call those directly. Traversal reads the two members through GetSlot, and Copy
 * and Replace produce new nodes via TSqlEmit. The nested Builder edits the element sequence either
 * as a whole value or through a sequence builder it creates on demand.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Transact.Sql.Ast
{
	/// <summary>
	///
	/// Compound that represents <B>BeginDialogWith</B>.
	///
	/// </summary>
	public class TSqlBeginDialogWith : TSqlCompound
	{
		public readonly SqlKeyword With;

		/// <summary>
		/// Required: a null sequence fails validation, but an empty sequence passes the null check.
		/// </summary>
		public readonly Sequence<TSqlBeginDialogWithElement> Elements;

		public const string NodeName = "BeginDialogWith";

		#region constructors

			/// <summary>
			/// MemberValidation runs inside the chained-call argument and returns true, so `with`
			/// passes through unchanged while a null member throws first.
			/// </summary>
			[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWith(SqlKeyword with, Sequence<TSqlBeginDialogWithElement> elements)
			: this(MemberValidation(with, elements) ? with : null, elements,0)
		{
		}
		/// <summary>
		/// Reports With rather than Elements when both are null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation( SqlKeyword with,  Sequence<TSqlBeginDialogWithElement> elements) 
		{
			var paramName = with == null ? nameof(With) :
				elements == null ? nameof(Elements) :
				null;
			if (paramName != null)
				throw new System.ArgumentNullException(paramName, "TSqlBeginDialogWith must not contain null members."); 
			return true;
		}
		/// <summary>
		/// The __filler argument only separates this non-validating overload from the internal
		/// two-argument one; the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWith(SqlKeyword with, Sequence<TSqlBeginDialogWithElement> elements, int __filler)
			: base(0)
		{
			this.With = with;
			this.Elements = elements;
		}

		/// <summary>
		/// Validated variant that also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlBeginDialogWith(SqlKeyword with, Sequence<TSqlBeginDialogWithElement> elements, 
            ref LocationInfo locationInfo) 
            : this(ref locationInfo, 
                  MemberValidation(with, elements) ? with : null, elements)
		{ }

		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWith(ref LocationInfo locationInfo, SqlKeyword with, Sequence<TSqlBeginDialogWithElement> elements) : base(ref locationInfo, false)
		{
			this.With = with;
			this.Elements = elements;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWith(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it, and it leaves With and Elements
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogWith(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Location-only error node with isError true and no members assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal TSqlBeginDialogWith(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
		{ }
        [ExcludeFromCodeCoverage]
		protected TSqlBeginDialogWith(PlainAtom node) : base(node) { }
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.BeginDialogWith; }
		}

		#region slots

		/// <summary>
		/// Slot 0 is With and slot 1 is the whole element sequence, filled through the sequence's
		/// own Fill; SlotCount must stay at 2 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, 
			ref Slot slot) 
		{ 
			switch(index)
			{
				case 0:
					return slot.Fill(With);
				case 1:
					return Elements.Fill(ref slot);
				default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		#endregion

		#region factory

		/// <summary>
		/// Created on first access to Factory.
		/// </summary>
		static Factory<TSqlBeginDialogWith, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlBeginDialogWith, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlBeginDialogWith, Builder>
		{
			protected override TSqlBeginDialogWith CreateErrorNode(ref LocationInfo location)
			{ return new TSqlBeginDialogWith(ref location); }

			protected override TSqlBeginDialogWith CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TSqlBeginDialogWith(text); }

			public override Builder CreateBuilder(TSqlBeginDialogWith node)
			{ return new Builder(node); }
		}

		/// <summary>
		///  Convenient factory method for the BeginDialogWith compound.
		///  </summary>
		[ExcludeFromCodeCoverage]
		public TSqlBeginDialogWith Copy(Sequence<TSqlBeginDialogWithElement> elements = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// With is always reused, and a null elements argument keeps the current sequence, so
			// Copy() with no arguments gives a node with the same children that is registered
			// through TrackCopy.
			var node = TSqlEmit.Instance.CreateBeginDialogWith(
				this.With,
				elements ?? this.Elements); 
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to the keyword and to the element sequence as a whole, then
			// emits a new node.
			return TSqlEmit.Instance.CreateBeginDialogWith(
				ctx.Apply<SqlKeyword>(With),
				ctx.Apply<TSqlBeginDialogWithElement>(Elements));
		}

		#endregion
        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlBeginDialogWith>
		{

			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlBeginDialogWith node, SerializerContext ctx)
			{
				// Write order must match CreateObject: the keyword first, then the sequence in its
				// own encoding.
				ctx.Write(node.With);
				node.Elements.Serialize(ctx);
			}

			protected override TSqlBeginDialogWith CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so no validation runs on deserialized
				// members.
				return new TSqlBeginDialogWith((SqlKeyword) ctx.Read(), Sequence<TSqlBeginDialogWithElement>.Read(ctx), 0); 
			}
		}

		const long uniqueKey = 639276723842444976;

        #endregion

        #region build

        /// <summary>
        /// 
        /// Builder for <see cref="TSqlBeginDialogWith"/> instances.
        /// 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlBeginDialogWith>
		{
            /// <summary>
            /// The plain sequence value; it seeds elementsBuilder and is the fallback when no
            /// sequence builder exists.
            /// </summary>
            private 
				Sequence<TSqlBeginDialogWithElement> elements;
			private SequenceBuilder<TSqlBeginDialogWithElement> elementsBuilder;
			
            public Builder(TSqlBeginDialogWith origin = null) : base(origin)
            {
				if (origin != null) 
				{ 
					elements = origin.Elements;
					
				}
            }

			public override int TypeId
			{
				get { return TSqlConstants.BeginDialogWith; }
			}
			
			public SequenceBuilder<TSqlBeginDialogWithElement> ElementsBuilder
			{
				// Created on first access from the current elements; from then on, BuildImpl
				// prefers its output to the elements field.
				get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements)); }
			}

			public Sequence<TSqlBeginDialogWithElement> Elements
			{
				get { return elements; }
				set 
				{
					this.elements = value;
					SetModified(); 
					// Assigning a whole sequence drops the sequence builder, because otherwise
					// BuildImpl would still prefer that builder's stale output to the new value.
					this.elementsBuilder = null; 
				}
			}

			/// <summary>
			/// In both paths the sequence builder's result is preferred when one exists. With an
			/// origin, it rebuilds through Copy, which reuses With and falls back to the origin's
			/// sequence if the result is still null. Without an origin, it emits a fresh node with
			/// the builder's comments.
			/// </summary>
			protected override TSqlBeginDialogWith BuildImpl()
			{
				if (Origin != null) 
					return Origin.Copy(
						((BaseBuilder<Sequence<TSqlBeginDialogWithElement>>)elementsBuilder)?.Build() ?? elements, 
						CopyTrackerToken);
				
				try
				{
					return TSqlEmit.Instance.BeginDialogWith(
						((BaseBuilder<Sequence<TSqlBeginDialogWithElement>>)elementsBuilder)?.Build() ?? elements, 
						Comments);
				}
				catch (ArgumentNullException ane) 
				{ 
					// Rethrows an ArgumentNullException from emitting as the exception built by
					// GetMissingMemberException.
					throw this.GetMissingMemberException(ane); 
				}
			}
        }

        #endregion
    }
}
