/*
 * Wraps a DB2 anchored data type as a table-type option node with exactly one required child. The
 * internal constructors reject a null child and then delegate to protected constructors that only
 * store it. Deserialization and error nodes skip that check. Copy passes its parameters to the
 * child's own Copy and wraps the result through Db2Emit. The nested Builder holds the child as a
 * member that can be assigned directly, edited through a nested builder, or exposed as a slot
 * proxy before BuildImpl emits a new node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.DB2.Sql.Ast
{	/// <summary>TableType ::= TYPE <i>TableAnchor</i> </summary>
	public class Db2TableTypeAnchored : Miberia.AnsiSql.AST.SqlTableTypeOptions
	{
		/// <summary>
		/// This is null in error nodes, and it can also be null when set by the serializer's
		/// unchecked constructor.
		/// </summary>
		public readonly Db2AnchoredDataType AnchoredType;
		public const string NodeName = "TableTypeAnchored";
		private static readonly Nil InitToken;
		/// <summary>
		/// MemberValidation either returns true or throws, so the null branch of the ternary is
		/// never used; the call only forces the check to run before chaining.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2TableTypeAnchored(Db2AnchoredDataType anchoredType) : this(MemberValidation(anchoredType) ? anchoredType : null, 0) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2AnchoredDataType anchoredType)
		{
			
			if (anchoredType is null) {
				throw new System.ArgumentNullException(nameof(AnchoredType), "Db2TableTypeAnchored must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// This stores the child without any check. The int argument only selects this overload,
		/// which calls base(0) with no location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeAnchored(Db2AnchoredDataType anchoredType, int __filler) : base(0)
		{
			_ = InitToken;
			AnchoredType = anchoredType;
		}
		/// <summary>
		/// This is the validated variant that also records the source location and marks the node
		/// as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2TableTypeAnchored(Db2AnchoredDataType anchoredType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(anchoredType) ? anchoredType : null) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeAnchored(ref LocationInfo locationInfo, Db2AnchoredDataType anchoredType) : base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			AnchoredType = anchoredType;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeAnchored(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { _ = InitToken; }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2TableTypeAnchored(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}
		/// <summary>
		/// This is the error node for a location, and AnchoredType stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2TableTypeAnchored(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeAnchored(PlainAtom node) : base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.TableTypeAnchored;

		/// <summary>
		/// Slot 0 is the anchored type, which matches a SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(AnchoredType);
				default: throw new ArgumentException("Index out of bounds");
			}
		} 

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory 
			: Factory<Db2TableTypeAnchored, Builder>
		{
			protected override Db2TableTypeAnchored CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TableTypeAnchored(ref location);
			}
			protected override Db2TableTypeAnchored CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TableTypeAnchored(text);
			}
			public override Builder CreateBuilder(Db2TableTypeAnchored node) => new Builder(node);
		}

		/// <summary>
		/// The factory is created once on first access and reused from the static field afterwards.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2TableTypeAnchored, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740288157L;
		
		/// <summary>
		/// The single child is written and read at the same position. CreateObject uses the
		/// unchecked constructor, so whatever ctx.Read returns is stored as is.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2TableTypeAnchored>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(Db2TableTypeAnchored node, SerializerContext ctx)
			{
				ctx.Write(node.AnchoredType);
			}

			protected override Db2TableTypeAnchored CreateObject(SerializerContext ctx)
                		{
                			return new Db2TableTypeAnchored((Db2AnchoredDataType)ctx.Read(), 0);
                		}

		}

		/// <summary>
		/// The six parameters are not members of this node. They are passed unchanged, together
		/// with the tracker source, to AnchoredType.Copy, and the returned child is wrapped in a
		/// new node through Db2Emit. The outer node is then registered with TrackCopy as well.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2TableTypeAnchored Copy(bool? data = default(bool?), bool? type = default(bool?), bool? to = default(bool?), bool? row = default(bool?), bool? of = default(bool?), Miberia.AnsiSql.AST.SqlName name = default(Miberia.AnsiSql.AST.SqlName), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var copy = Db2Emit.Instance.CreateTableTypeAnchored(AnchoredType.Copy(data, type, to, row, of, name, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The replacer is applied to the only child before the node is rebuilt through Db2Emit.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateTableTypeAnchored(ctx.Apply(AnchoredType));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Touching Db2LanguageServices.InitToken makes that type initialize before this node type
		/// is first used.
		/// </summary>
		static Db2TableTypeAnchored()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Provides a mutable representation of Db2TableTypeAnchored Nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2TableTypeAnchored>
		{
			/// <summary>
			/// This holds either a node value or a nested builder for the child, and BuildImpl
			/// resolves it through GetValue.
			/// </summary>
			private BaseBuilder.Member<Db2AnchoredDataType> anchoredType;
			/// <summary>
			/// When an origin is given, its child becomes the starting value; otherwise the member
			/// stays unset until it is assigned.
			/// </summary>
			public Builder(Db2TableTypeAnchored origin = null) : base(origin)
			{
				if (origin is object) {
					anchoredType.Value = origin.AnchoredType;
				        }
			}

			public override int TypeId => Db2Constants.TableTypeAnchored;
			public Db2AnchoredDataType AnchoredType
			{
				get { return anchoredType.Value; }
				// Null is rejected at assignment, so a value can be cleared here only by replacing
				// it with another node.
				set { anchoredType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AnchoredType value can't be null."), this); }
			}
			
			/// <summary>
			/// GetBuilder and the given factory return a nested builder for the child, kept in the
			/// same member that GetValue later reads.
			/// </summary>
			public TBuilder GetAnchoredTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2AnchoredDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref anchoredType);
			}

		
			public void SetAnchoredTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2AnchoredDataType
			{
				anchoredType.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The static lambda returns a reference to this builder's field, so the proxy reads
			/// and writes the member in place.
			/// </summary>
			public MemberProxy<Db2AnchoredDataType> GetAnchoredTypeSlot()
			{
				return CreateMemberProxy(this, static instance => ref instance.anchoredType);
			}

			/// <summary>
			/// The origin is not copied here. A fresh node is emitted from the current member, and
			/// an ArgumentNullException raised while building becomes a missing-member error.
			/// </summary>
			protected override Db2TableTypeAnchored BuildImpl()
			{
				
				try {
					return Db2Emit.Instance.TableTypeAnchored(anchoredType: anchoredType.GetValue());
				} catch (System.ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
