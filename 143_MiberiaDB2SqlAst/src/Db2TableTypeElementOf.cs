/*
 * Wraps a DB2 ElementOf clause as a table-type option node with one required child. Nodes built
 * through the internal constructors must have a non-null child, while deserialization and error
 * nodes store whatever they are given. Copy forwards the array type name and tracker source to the
 * child's Copy and wraps the result through Db2Emit. The nested Builder keeps the child as a
 * builder member that can hold a node, a nested builder or a slot proxy, and BuildImpl always
 * emits a fresh node from it.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.DB2.Sql.Ast
{	/// <summary>TableType ::= <i>ElementOf</i> </summary>
	public class Db2TableTypeElementOf : Miberia.AnsiSql.AST.SqlTableTypeOptions
	{
		/// <summary>
		/// This is null in error nodes, and it may also be null after deserialization.
		/// </summary>
		public readonly Db2ElementOf ElementOf;
		public const string NodeName = "TableTypeElementOf";
		private static readonly Nil InitToken;
		/// <summary>
		/// The ternary only sequences the null check before chaining; because MemberValidation
		/// returns true or throws, the null branch is never reached.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2TableTypeElementOf(Db2ElementOf elementOf) : this(MemberValidation(elementOf) ? elementOf : null, 0) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2ElementOf elementOf)
		{
			
			if (elementOf is null) {
				throw new System.ArgumentNullException(nameof(ElementOf), "Db2TableTypeElementOf must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// This constructor performs no validation, and the int argument exists only to pick this
		/// overload with its base(0) call.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeElementOf(Db2ElementOf elementOf, int __filler) : base(0)
		{
			_ = InitToken;
			ElementOf = elementOf;
		}
		/// <summary>
		/// The child is checked first, then stored together with the source location, and the node
		/// is flagged as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2TableTypeElementOf(Db2ElementOf elementOf, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(elementOf) ? elementOf : null) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeElementOf(ref LocationInfo locationInfo, Db2ElementOf elementOf) : base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			ElementOf = elementOf;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeElementOf(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { _ = InitToken; }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2TableTypeElementOf(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}
		/// <summary>
		/// This is an error node for a location, with ElementOf left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2TableTypeElementOf(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2TableTypeElementOf(PlainAtom node) : base(node) {
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.TableTypeElementOf;

		/// <summary>
		/// Index 0 is the ElementOf child, consistent with a SlotCount of 1; other indexes throw
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(ElementOf);
				default: throw new ArgumentException("Index out of bounds");
			}
		} 

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory 
			: Factory<Db2TableTypeElementOf, Builder>
		{
			protected override Db2TableTypeElementOf CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TableTypeElementOf(ref location);
			}
			protected override Db2TableTypeElementOf CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TableTypeElementOf(text);
			}
			public override Builder CreateBuilder(Db2TableTypeElementOf node) => new Builder(node);
		}

		/// <summary>
		/// This lazily creates the NodeFactory on first access and caches it for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2TableTypeElementOf, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740289704L;
		
		/// <summary>
		/// This writes and reads the one child at the same position. Deserialized nodes come from
		/// the unchecked constructor, so a null read is stored as is.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2TableTypeElementOf>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(Db2TableTypeElementOf node, SerializerContext ctx)
			{
				ctx.Write(node.ElementOf);
			}

			protected override Db2TableTypeElementOf CreateObject(SerializerContext ctx)
                		{
                			return new Db2TableTypeElementOf((Db2ElementOf)ctx.Read(), 0);
                		}

		}

		/// <summary>
		/// arrayTypeName and the tracker source go unchanged to ElementOf.Copy, and the copied
		/// child is wrapped through Db2Emit. The outer node is then tracked separately with
		/// TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2TableTypeElementOf Copy(Miberia.AnsiSql.AST.SqlName arrayTypeName = default(Miberia.AnsiSql.AST.SqlName), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var copy = Db2Emit.Instance.CreateTableTypeElementOf(ElementOf.Copy(arrayTypeName, trackerTokenSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The replacer rewrites the child first, and a new node is then emitted around the result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateTableTypeElementOf(ctx.Apply(ElementOf));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Reading the InitToken of Db2LanguageServices forces that type's static initialization
		/// before any instance here exists.
		/// </summary>
		static Db2TableTypeElementOf()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Provides a mutable representation of Db2TableTypeElementOf Nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2TableTypeElementOf>
		{
			/// <summary>
			/// This holds the child as a value or as a nested builder, and GetValue resolves it
			/// when the node is built.
			/// </summary>
			private BaseBuilder.Member<Db2ElementOf> elementOf;
			/// <summary>
			/// When an origin is given, its ElementOf becomes the starting value of the member.
			/// </summary>
			public Builder(Db2TableTypeElementOf origin = null) : base(origin)
			{
				if (origin is object) {
					elementOf.Value = origin.ElementOf;
				        }
			}

			public override int TypeId => Db2Constants.TableTypeElementOf;
			public Db2ElementOf ElementOf
			{
				get { return elementOf.Value; }
				// Null assignments throw, so the member cannot be emptied through this setter.
				set { elementOf.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ElementOf value can't be null."), this); }
			}
			
			/// <summary>
			/// This fetches or creates the child's nested builder through GetBuilder with the
			/// supplied factory.
			/// </summary>
			public TBuilder GetElementOfBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2ElementOf
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref elementOf);
			}

		
			/// <summary>
			/// This stores a caller-supplied builder in the member in place of any current value.
			/// </summary>
			public void SetElementOfBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2ElementOf
			{
				elementOf.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy gets a ref to the elementOf field through a static lambda, so its writes
			/// go directly into this builder.
			/// </summary>
			public MemberProxy<Db2ElementOf> GetElementOfSlot()
			{
				return CreateMemberProxy(this, static instance => ref instance.elementOf);
			}

			/// <summary>
			/// No origin shortcut is taken here. A new node is emitted from the current member, and
			/// an ArgumentNullException is rethrown as a missing-member error.
			/// </summary>
			protected override Db2TableTypeElementOf BuildImpl()
			{
				
				try {
					return Db2Emit.Instance.TableTypeElementOf(elementOf: elementOf.GetValue());
				} catch (System.ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
