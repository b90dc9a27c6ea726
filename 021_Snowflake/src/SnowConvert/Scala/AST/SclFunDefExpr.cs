/*
 * Defines an immutable syntax-tree node for a function definition made of a signature, an optional
 * type annotation, an assignment operator, an optional macro keyword and a body expression. Name,
 * parameter count and parameter types are all read from the signature, and the type name from the
 * annotation. The public constructors validate the three required members and then chain to
 * constructors that only assign fields. GetSlot, Replace and the Serializer all walk the children
 * in the same order. The nested Builder tracks the macro keyword only as a nullable flag and
 * either copies an origin node or asks SclEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Scala.AST
{
		public class SclFunDefExpr : SclFunDef
		{
				public readonly SclFunSig FunSig;
				/// <summary>
				/// Optional type annotation; GetTypeName reads it.
				/// </summary>
				public readonly Option<SclColonType> ColonType;
				public readonly SclOperator Assign;
				/// <summary>
				/// Optional keyword; Copy and the Builder represent it only as present or absent,
				/// never by its own contents.
				/// </summary>
				public readonly Option<SclKeyword> Macro;
				public readonly SclExpr Expr;
				
				public const string NodeName = "FunDefExpr";
				private static Factory43 factory;
				private const long uniqueKey = 637643589718382324;				
				
				public override string GetName()
				{
						// Name, parameter list count and parameter types are all delegated to
						// FunSig, so this node adds nothing of its own to them.
						return FunSig.GetName();
				}
				
				public override int GetParamListCount()
				{
						return FunSig.GetParamListCount();
				}

				public override string[] GetParamTypes()
				{
						return FunSig.GetParamTypes();
				}
				
				public override string GetTypeName() 
				{
						// The null-conditional returns null instead of calling GetTypeName when
						// the option's value is null.
						return ColonType.Value?.GetTypeName();
				}

				// Node constructors
				[ExcludeFromCodeCoverage]
				internal SclFunDefExpr(SclFunSig funSig, Option<SclColonType> colonType, SclOperator assign, Option<SclKeyword> macro, SclExpr expr) : this(MemberValidation(funSig, assign, expr) ? funSig : null, colonType, assign, macro, expr, 0) { }
				[ExcludeFromCodeCoverage]
				private static bool MemberValidation(SclFunSig funSig, SclOperator assign, SclExpr expr)
				{
						string nullMember;
						nullMember = funSig == null ? "FunSig" : assign == null ? "Assign" : expr == null ? "Expr" : null;
						if (nullMember != null)
								throw new System.ArgumentNullException(nullMember, "SclFunDefExpr must not contain null members.");
						return true;
				}
				
				// Constructor with no SyntaxToken
				[ExcludeFromCodeCoverage]
				protected SclFunDefExpr(SclFunSig funSig, Option<SclColonType> colonType, SclOperator assign, Option<SclKeyword> macro, SclExpr expr, int __filler) : base(0)
				{
						this.FunSig = funSig;
						this.ColonType = colonType;
						this.Assign = assign;
						this.Macro = macro;
						this.Expr = expr;
				}

				// Constructor with no SyntaxToken
				[ExcludeFromCodeCoverage]
				internal SclFunDefExpr(SclFunSig funSig, Option<SclColonType> colonType, SclOperator assign, Option<SclKeyword> macro, SclExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(funSig, assign, expr) ? funSig : null, colonType, assign, macro, expr) { }

				// Constructor with no SyntaxToken
				[ExcludeFromCodeCoverage]
				protected SclFunDefExpr(ref LocationInfo locationInfo, SclFunSig funSig, Option<SclColonType> colonType, SclOperator assign, Option<SclKeyword> macro, SclExpr expr) : base(ref locationInfo, false)
				{
						this.FunSig = funSig;
						this.ColonType = colonType;
						this.Assign = assign;
						this.Macro = macro;
						this.Expr = expr;
				}
				
				// Constructor with no SyntaxToken
				[ExcludeFromCodeCoverage]
				protected SclFunDefExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
				
				// Text-based error constructors
				[ExcludeFromCodeCoverage]
				protected internal SclFunDefExpr(Sequence<PlainAtom> text) : base(text) { }
				
				// Location-based error constructors
				[ExcludeFromCodeCoverage]
				protected internal SclFunDefExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
				
				[ExcludeFromCodeCoverage]
				protected SclFunDefExpr(PlainAtom node) : base(node) { }

				[ExcludeFromCodeCoverage]
				protected override int AstType { get { return SclConstants.FunDefExpr; } }
				
				[ExcludeFromCodeCoverage]
				protected override int GetSlot(int index, ref Slot slot)
				{
						switch (index)
						{
								case 0: return slot.Fill(FunSig);
								case 1: return ColonType.Fill(ref slot);
								case 2: return slot.Fill(Assign);
								case 3: return Macro.Fill(ref slot);
								case 4: return slot.Fill(Expr);
								default: throw new ArgumentException("Index out of bounds");
						}
				}
				
				[ExcludeFromCodeCoverage]
				protected override int SlotCount { get { return 5; } }

				[ExcludeFromCodeCoverage]
				public static new Factory<SclFunDefExpr, Builder> Factory
				{
						get
						{
								return factory ?? (factory = new Factory43());
						}
				}
					
				[ExcludeFromCodeCoverage]
				public SclFunDefExpr Copy(SclFunSig funSig = null, Option<SclColonType>? colonType = null, bool? macro = null, SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
				{
						var copy = SclEmit.Instance.CreateFunDefExpr(funSig ?? this.FunSig, colonType.HasValue ? colonType.Value : this.ColonType, Assign, macro.HasValue ? macro.Value ? (Option<SclKeyword>)(SclKeyword)Keyword.Macro : Option.Empty : Macro, expr ?? this.Expr);
						TrackCopy(copy, trackerTokenSource);
						return copy;
				}
				
				[ExcludeFromCodeCoverage]
				protected override Compound Replace(ReplacerContext ctx)
				{
						// Every child goes through ctx.Apply, and a new node is returned.
						return SclEmit.Instance.CreateFunDefExpr(ctx.Apply(FunSig), ctx.Apply(ColonType), ctx.Apply(Assign), ctx.Apply(Macro), ctx.Apply(Expr));
				}
				
				// Factory
				[ExcludeFromCodeCoverage]
				private class Factory43 : Factory<SclFunDefExpr, Builder>
				{
						/// <summary>
						/// Error nodes come from the error constructors and carry no members.
						/// </summary>
						protected override SclFunDefExpr CreateErrorNode(ref LocationInfo location) { return new SclFunDefExpr(ref location); }
						protected override SclFunDefExpr CreateErrorNode(Sequence<PlainAtom> text) { return new SclFunDefExpr(text); }
						public override Builder CreateBuilder(SclFunDefExpr node) { return new Builder(node); }
				}
				
				// Serializer
				[ExcludeFromCodeCoverage]
				[Export(typeof (ISerializerDelegate))]
				internal class Serializer : CompoundSerializer<SclFunDefExpr>
				{
						public override long Key
						{
								get { return uniqueKey; }
						}
						/// <summary>
						/// The write order must match the read order in CreateObject; both optional
						/// members use their Option's own Serialize.
						/// </summary>
						protected override void WriteChildren(SclFunDefExpr node, SerializerContext ctx)
						{
								ctx.Write(node.FunSig);
								node.ColonType.Serialize(ctx);
								ctx.Write(node.Assign);
								node.Macro.Serialize(ctx);
								ctx.Write(node.Expr);
						}
						
						protected override SclFunDefExpr CreateObject(SerializerContext ctx)
						{
								return new SclFunDefExpr(
										(SclFunSig)ctx.Read(),
										Option<SclColonType>.Read(ctx),
										(SclOperator)ctx.Read(),
										Option<SclKeyword>.Read(ctx),
										(SclExpr)ctx.Read(),
										0);
						}
				}
				
				// Builder
				[ExcludeFromCodeCoverage]
				public new class Builder : CompoundBuilder<SclFunDefExpr>
				{
						private Member<SclFunSig> funSig;
						private Member<SclColonType> colonType;
						/// <summary>
						/// A plain nullable flag rather than a Member, so there is no nested
						/// builder and no Member.SetValue for the keyword.
						/// </summary>
						private bool? macro;
						private Member<SclExpr> expr;
						
						public Builder(SclFunDefExpr origin=null) : base(origin)
						{
								if (origin is not null)
								{
										this.funSig.Value = origin.FunSig;
										if (origin.ColonType.HasValue)
										{
												this.colonType.Value = origin.ColonType.Value;
										}
										// The flag becomes true only when the origin has the
										// keyword; otherwise it stays null, which Copy treats as
										// keeping the origin's empty option.
										if (origin.Macro.HasValue)
										{
												this.macro = origin.Macro.HasValue;
										}
										this.expr.Value = origin.Expr;
								}
						}
						
						public override int TypeId { get { return SclConstants.FunDefExpr; } }
						
						public SclFunSig FunSig 
						{
								get { return this.funSig.Value; }
								// Rejects null immediately because the signature is required.
								set { this.funSig.SetValue(value ?? throw new System.ArgumentNullException("value", "FunSig value can't be null."), this); }
						}
						
						public TBuilder GetFunSigBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclFunSig where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclFunSig, TNode, TBuilder>(factory, ref this.funSig);
						}
						
						public void SetFunSigBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclFunSig
						{
								this.funSig.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclFunSig> GetFunSigSlot()
						{
								return CreateMemberProxy<Builder, SclFunSig>(
										this,
										m => ref m.funSig
										);
						}
						public SclColonType ColonType 
						{
								get { return this.colonType.Value; }
								// Null is allowed since the annotation is optional.
								set { this.colonType.SetValue(value, this); }
						}
						
						public TBuilder GetColonTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclColonType where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclColonType, TNode, TBuilder>(factory, ref this.colonType);
						}
						
						public void SetColonTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclColonType
						{
								this.colonType.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclColonType> GetColonTypeSlot()
						{
								return CreateMemberProxy<Builder, SclColonType>(
										this,
										m => ref m.colonType
										);
						}
						public bool? Macro 
						{
								get { return this.macro; }
								// The plain field does not go through Member.SetValue, so
								// SetModified must be called explicitly to record the change.
								set
								{
										this.macro = value;
										SetModified();
								}
						}
						public SclExpr Expr 
						{
								get { return this.expr.Value; }
								// Rejects null immediately because the body is required.
								set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
						}
						
						public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclExpr, TNode, TBuilder>(factory, ref this.expr);
						}
						
						public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr
						{
								this.expr.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclExpr> GetExprSlot()
						{
								return CreateMemberProxy<Builder, SclExpr>(
										this,
										m => ref m.expr
										);
						}
						protected override SclFunDefExpr BuildImpl()
						{
								// With an origin, the node is rebuilt through Copy, which keeps
								// Assign and tracks the copy. The flag is passed as is, so null
								// keeps the origin's keyword state. For the annotation, a nested
								// builder's result wins over the stored value.
								if (Origin is not null)
								{
										return Origin.Copy(
												funSig: this.funSig.GetValue(),
												colonType: colonType.Builder?.Build() ?? this.colonType.Value,
												macro: this.macro,
												expr: this.expr.GetValue(),
												trackerTokenSource: this.CopyTrackerToken
										);
								}
								// Not checking funSig for null. Validity checked at assignment time.
								// Not checking colonType for null. Non-mandatory list or option.
								// Not checking macro for null. Non-mandatory list or option.
								// Not checking expr for null. Validity checked at assignment time.
								try
								{
										// Without an origin no operator is passed; the flag and
										// the builder's comments go to SclEmit directly.
										return SclEmit.Instance.FunDefExpr(funSig: this.funSig.GetValue(), expr: this.expr.GetValue(), colonType: colonType.Builder?.Build() ?? this.colonType.Value, macro: this.macro, comments: this.Comments);
								}
								catch (ArgumentNullException e) 
								{
									// A required member that was never set surfaces as
									// ArgumentNullException and is rethrown as the builder's
									// missing-member exception.
									throw GetMissingMemberException(e);
								}
						}
				}
		}
}
