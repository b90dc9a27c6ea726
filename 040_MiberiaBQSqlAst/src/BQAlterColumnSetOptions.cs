/*
 * Defines the syntax-tree node for a BigQuery ALTER COLUMN action that sets column options,
 * holding one BQSetOptions child. Parsers and clients create it through the internal validating
 * constructors, through BQEmit, or through the Factory and its Builder. The slot members give
 * generic tree walkers access to the single child. Copy and Replace rebuild the node through
 * BQEmit.Instance. The nested Serializer writes the child and reads it back.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.BQ.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

#nullable restore

namespace Miberia.BQ.Sql.Ast {
		#region AlterColumnSetOptions

		/// <summary>
		/// A AlterColumnSetOptions node.
		/// </summary>
		[Category ("DDL Content" , true, false)]
		[GrammarElement ("COLUMN OPTIONS" , true, false)]
		public class BQAlterColumnSetOptions 
			: SqlAlterColumnAction, IBQAst {
			/// <summary>
			/// The SetOptions part.
			/// </summary>
			public readonly BQSetOptions SetOptions;
		
			/// <summary>
			/// The AST name for this node.
			/// </summary>
			public const string NodeName = "AlterColumnSetOptions";

			/// <summary>
			/// Each constructor reads this field, which forces the static initializer, and so the
			/// read of BQLanguageServices.InitToken, to run before any instance exists.
			/// </summary>
			private static readonly Nil InitToken = BQLanguageServices.InitToken;
			/// <summary>
			/// MemberValidation either returns true or throws, so the default! branch is never
			/// taken. The 0 only selects the non-validating protected overload.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal BQAlterColumnSetOptions(BQSetOptions setOptions) 
				: this (MemberValidation (setOptions) ? setOptions : default !, 
					0) { 
			}
			
			[ExcludeFromCodeCoverage]
			static bool MemberValidation(BQSetOptions setOptions)
			{
					if (setOptions == null) throw new System.ArgumentNullException ("SetOptions", "BQAlterColumnSetOptions must not contain null members.");

				return true;
				} 
				
			
			/// <summary>
			/// Skips null validation. The Serializer's CreateObject uses this overload to rebuild a
			/// node from stored data.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected BQAlterColumnSetOptions(
			BQSetOptions setOptions
			, int __filler) 
				: base (0) { 
				_ = InitToken;
					SetOptions = setOptions;
				}
			
			/// <summary>
			/// Same validation as the first constructor, but it also passes source location through
			/// to the base class.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal BQAlterColumnSetOptions(BQSetOptions setOptions, 
					ref LocationInfo locationInfo) 
				: this (ref locationInfo, MemberValidation (setOptions) ? setOptions : default !) { 
			}

			[ExcludeFromCodeCoverage]
			protected BQAlterColumnSetOptions(ref LocationInfo locationInfo, 
					BQSetOptions setOptions) 
				: base (ref locationInfo, false) {
				_ = InitToken;
					SetOptions = setOptions;
				}
			
			/// <summary>
			/// Error-node constructors assign no child, so SetOptions stays null on nodes built by
			/// them.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected BQAlterColumnSetOptions(ref LocationInfo locationInfo, bool isError) 
				: base (ref locationInfo, isError) {
				_ = InitToken;
				}
			
			[ExcludeFromCodeCoverage]
			protected internal BQAlterColumnSetOptions(Sequence<PlainAtom> text) 
				: base (text) {
				_ = InitToken;
				}

			/// <summary>
			/// Passes true as the error flag. NodeFactory.CreateErrorNode uses this overload for a
			/// located error node.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected internal BQAlterColumnSetOptions(ref LocationInfo locationInfo) 
				: base (ref locationInfo, true) {
				_ = InitToken;
				}

			[ExcludeFromCodeCoverage]
			protected BQAlterColumnSetOptions(PlainAtom node) 
				: base (node) {
				_ = InitToken;
				} 

			
			[ExcludeFromCodeCoverage]
			protected override int AstType { get {
					return BQConstants.AlterColumnSetOptions;
				} }
			
			/// <summary>
			/// Exposes the one child at index 0, matching SlotCount of 1. Any other index, for
			/// example 1, throws.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0) return slot.Fill (SetOptions); 
				else throw new System.ArgumentException ("Index out of bounds");
			}
			
			[ExcludeFromCodeCoverage]
			protected override int SlotCount { get { return 1; } }
			
			/// <summary>
			/// A client may use this factory to 
			/// create well-formed 
			/// BQAlterColumnSetOptions nodes.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public static new Factory<BQAlterColumnSetOptions, Builder> Factory { get { return factory ?? (factory=new NodeFactory()); } }

			/// <summary>
			/// Creates a copy of the node.
			/// </summary>
			/// <returns>The copy of the node.</returns>
			[ExcludeFromCodeCoverage]
			public BQAlterColumnSetOptions Copy(BQOptions? options = null, ICopyTrackerTokenSource? trackerTokenSource = null)
			{
				// Copies the child first with the same options and tracker source, then builds the
				// new parent from that copy through BQEmit.
				var res = BQEmit.Instance.CreateAlterColumnSetOptions(SetOptions.Copy(options , trackerTokenSource));
	
				// Records the link between this node and its copy in the tracker source.
				TrackCopy (res , trackerTokenSource);
				return res;
			}  
				
			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Builds a fresh node around whatever the replacer context returns for the child.
				return BQEmit.Instance.CreateAlterColumnSetOptions(ctx.Apply (SetOptions));
			}
			
			[ExcludeFromCodeCoverage]
			public override LanguageServices Services { get { return BQLanguageServices.Instance; } }

			/// <summary>
			/// Created on the first read of Factory and reused after that.
			/// </summary>
			private static NodeFactory factory;

			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<BQAlterColumnSetOptions, Builder>
			{ 
				protected override BQAlterColumnSetOptions CreateErrorNode(ref LocationInfo location) {
					return new BQAlterColumnSetOptions(ref location);
				} 
				
				protected override BQAlterColumnSetOptions CreateErrorNode(Sequence<PlainAtom> text) {
					return new BQAlterColumnSetOptions(text);
				} 
				
				public override  Builder CreateBuilder (BQAlterColumnSetOptions node)
				{
					return new Builder (node);
				}
			}

			/// <summary>
			/// Serializer.Key returns this constant.
			/// </summary>
			private const long uniqueKey = 639276723729956322L;
			/// <summary>
			/// Serializes/Deserializes a BQAlterColumnSetOptions.
			/// </summary>
			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal class  Serializer : CompoundSerializer<BQAlterColumnSetOptions> 
			{
				public override long Key { get { return uniqueKey; } }
			
				protected override void WriteChildren(BQAlterColumnSetOptions node, SerializerContext ctx) {
					// Writes the only child. CreateObject must read it back in the same position.
					ctx.Write (node.SetOptions);
				}
				
				protected override BQAlterColumnSetOptions CreateObject(SerializerContext ctx) { 
					// The cast fails if the stored child is not a BQSetOptions.
					return new BQAlterColumnSetOptions(
					(BQSetOptions)ctx.Read()
						, 0);
				}
			}  
			
		
			/// <summary>
			/// Builds a <see cref="BQAlterColumnSetOptions"/> instance.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<BQAlterColumnSetOptions>
			{
				/// <summary>
				/// Holds either a finished child value or a builder for it. BuildImpl prefers the
				/// builder.
				/// </summary>
				private Member<BQSetOptions> setOptions;

				public Builder (BQAlterColumnSetOptions? origin = null) : base (origin){

					if (origin != null)
					{
						// Starts from the origin's child, so a builder made from an existing node
						// rebuilds it unchanged unless edited.
						setOptions.Value = origin.SetOptions;
					}
				}
				public override int TypeId {
					get { return BQConstants.AlterColumnSetOptions; }
				}
		
				public BQSetOptions SetOptions {
					get { return setOptions.Value; }
					// Null is rejected here, so a missing child can only come from never setting
					// it.
					set { setOptions.SetValue(value 
								?? throw new System.ArgumentNullException("value", "SetOptions value can't be null."), this); }
				}

				public TBuilder GetSetOptionsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
					where TNode:BQSetOptions
					where TBuilder: BaseBuilder, IAstBuilder<TNode>
				{
					// Gets a child builder through the given factory, working on the member by
					// reference so the builder is stored back into it.
					return GetBuilder(factory, ref setOptions);
				}

				public BQSetOptions.Builder GetSetOptionsBuilder()
				{
					return GetSetOptionsBuilder(BQSetOptions.Factory );
				}

				public void SetSetOptionsBuilder<TNode>(IAstBuilder<TNode> builder) 
					where TNode:BQSetOptions
				{
					setOptions.SetBuilder(builder , this);
				}

				public MemberProxy<BQSetOptions> GetSetOptionsSlot()
				{
					// The proxy reaches the member by reference, so writes through it change this
					// builder.
					return CreateMemberProxy(this, b => ref b.setOptions);
				}
		
				/// <summary>
				/// If neither a builder nor a value was set, BQEmit receives null and throws
				/// ArgumentNullException. The catch turns that into the base class's missing-member
				/// exception.
				/// </summary>
				protected override BQAlterColumnSetOptions BuildImpl() {
					try {
						return BQEmit.Instance.AlterColumnSetOptions(
								setOptions.Builder?.Build() ?? setOptions.Value
						);
					} catch (System.ArgumentNullException ex) {
						throw GetMissingMemberException (ex);
					}
				}
			}
		}
		
		#endregion
}
