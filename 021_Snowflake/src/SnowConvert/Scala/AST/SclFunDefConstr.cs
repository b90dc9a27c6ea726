/*
 * Defines an immutable syntax-tree node for a function definition whose name is always reported as
 * "this": a keyword, a required parameter clause, optional further parameter clauses and a
 * required constructor clause. New instances are made through SclEmit.Instance, either from Copy,
 * from Replace, or from the nested Builder once its members are set. GetSlot exposes the children
 * by index, and the Serializer writes and reads them in that same order. Factory42 supplies error
 * nodes and builders. The Builder either starts from an existing node and produces a tracked copy,
 * or starts empty and asks SclEmit to create a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Scala.AST
{
		public partial class SclFunDefConstr : SclFunDef
		{
				/// <summary>
				/// Keyword child; Copy always reuses it from the original node, so only Replace can
				/// substitute it.
				/// </summary>
				public readonly SclKeyword This;
				public readonly SclParamClause ParamClause;
				/// <summary>
				/// Optional child: an empty option is a valid state here, unlike the three members
				/// that MemberValidation rejects when null.
				/// </summary>
				public readonly Option<SclParamClauses> ParamClauses;
				public readonly SclFunDefConstrClause FunDefConstrClause;
				
				public const string NodeName = "FunDefConstr";
				private static Factory42 factory;
				/// <summary>
				/// Returned as the Serializer's Key, which tells the serialization layer which
				/// delegate handles this node type.
				/// </summary>
				private const long uniqueKey = 637665294104190863;				
				
				public override string GetName()
				{
						// Fixed result that does not depend on any child, unlike node kinds that
						// read the name from a signature.
						return "this";
				}
				
				/// <summary>
				/// With no ParamClauses the count is 1, covering ParamClause alone; otherwise the
				/// result is whatever ParamClauses reports, returned as is with nothing added for
				/// ParamClause.
				/// </summary>
				public override int GetParamListCount()
				{
						if (!ParamClauses.HasValue)
						{
								return 1;
						}
						else
						{
								return ParamClauses.Value.GetParamListCount();
						}
				}

				/// <summary>
				/// Only the first clause is asked, so types declared in ParamClauses never appear
				/// in the result.
				/// </summary>
				public override string[] GetParamTypes()
				{
						return ParamClause.GetParamTypes();
				}
				
				[ExcludeFromCodeCoverage]
				private static bool MemberValidation(SclKeyword @this, SclParamClause paramClause, SclFunDefConstrClause funDefConstrClause)
				{
						string nullMember;
						nullMember = @this == null ? "This" : paramClause == null ? "ParamClause" : funDefConstrClause == null ? "FunDefConstrClause" : null;
						if (nullMember != null)
								throw new System.ArgumentNullException(nullMember, "SclFunDefConstr must not contain null members.");
						return true;
				}
				
				// Constructor with no SyntaxToken
				[ExcludeFromCodeCoverage]
				protected SclFunDefConstr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
				
				// Text-based error constructors
				[ExcludeFromCodeCoverage]
				protected internal SclFunDefConstr(Sequence<PlainAtom> text) : base(text) { }
				
				// Location-based error constructors
				[ExcludeFromCodeCoverage]
				protected internal SclFunDefConstr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
				
				[ExcludeFromCodeCoverage]
				protected SclFunDefConstr(PlainAtom node) : base(node) { }

				[ExcludeFromCodeCoverage]
				protected override int AstType { get { return SclConstants.FunDefConstr; } }
				
				[ExcludeFromCodeCoverage]
				protected override int GetSlot(int index, ref Slot slot)
				{
						switch (index)
						{
								case 0: return slot.Fill(This);
								case 1: return slot.Fill(ParamClause);
								case 2: return ParamClauses.Fill(ref slot);
								case 3: return slot.Fill(FunDefConstrClause);
								default: throw new ArgumentException("Index out of bounds");
						}
				}
				
				[ExcludeFromCodeCoverage]
				protected override int SlotCount { get { return 4; } }

				[ExcludeFromCodeCoverage]
				public static new Factory<SclFunDefConstr, Builder> Factory
				{
						get
						{
								// The factory is created on the first read and then cached in the
								// static field; the property hides the base class Factory with a
								// type-specific one.
								return factory ?? (factory = new Factory42());
						}
				}
					
				[ExcludeFromCodeCoverage]
				public SclFunDefConstr Copy(SclParamClause paramClause = null, Option<SclParamClauses>? paramClauses = null, SclFunDefConstrClause funDefConstrClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
				{
						var copy = SclEmit.Instance.CreateFunDefConstr(This, paramClause ?? this.ParamClause, paramClauses.HasValue ? paramClauses.Value : this.ParamClauses, funDefConstrClause ?? this.FunDefConstrClause);
						TrackCopy(copy, trackerTokenSource);
						return copy;
				}
				
				[ExcludeFromCodeCoverage]
				protected override Compound Replace(ReplacerContext ctx)
				{
						// Every child, This included, passes through ctx.Apply, and a new node is
						// built instead of changing this one.
						return SclEmit.Instance.CreateFunDefConstr(ctx.Apply(This), ctx.Apply(ParamClause), ctx.Apply(ParamClauses), ctx.Apply(FunDefConstrClause));
				}
				
				// Factory
				[ExcludeFromCodeCoverage]
				private class Factory42 : Factory<SclFunDefConstr, Builder>
				{
						/// <summary>
						/// Error nodes come from the location-based or text-based error
						/// constructors, so they carry no members.
						/// </summary>
						protected override SclFunDefConstr CreateErrorNode(ref LocationInfo location) { return new SclFunDefConstr(ref location); }
						protected override SclFunDefConstr CreateErrorNode(Sequence<PlainAtom> text) { return new SclFunDefConstr(text); }
						public override Builder CreateBuilder(SclFunDefConstr node) { return new Builder(node); }
				}
				
				// Serializer
				[ExcludeFromCodeCoverage]
				[Export(typeof (ISerializerDelegate))]
				internal class Serializer : CompoundSerializer<SclFunDefConstr>
				{
						public override long Key
						{
								get { return uniqueKey; }
						}
						/// <summary>
						/// The write order must stay identical to the read order in CreateObject.
						/// The optional member uses the Option's own Serialize so that an absent
						/// value survives the round trip.
						/// </summary>
						protected override void WriteChildren(SclFunDefConstr node, SerializerContext ctx)
						{
								ctx.Write(node.This);
								ctx.Write(node.ParamClause);
								node.ParamClauses.Serialize(ctx);
								ctx.Write(node.FunDefConstrClause);
						}
						
						protected override SclFunDefConstr CreateObject(SerializerContext ctx)
						{
								// Reads the four children in the order WriteChildren wrote them;
								// reordering either side would cast a child to the wrong type.
								return new SclFunDefConstr(
										(SclKeyword)ctx.Read(),
										(SclParamClause)ctx.Read(),
										Option<SclParamClauses>.Read(ctx),
										(SclFunDefConstrClause)ctx.Read(),
										0);
						}
				}
				
				// Builder
				[ExcludeFromCodeCoverage]
				public new class Builder : CompoundBuilder<SclFunDefConstr>
				{
						/// <summary>
						/// Each Member holds either a plain value or a nested builder, and Build
						/// later prefers the builder's result.
						/// </summary>
						private Member<SclParamClause> paramClause;
						private Member<SclParamClauses> paramClauses;
						private Member<SclFunDefConstrClause> funDefConstrClause;
						
						public Builder(SclFunDefConstr origin=null) : base(origin)
						{
								// The builder is seeded from the origin; ParamClauses is copied
								// only when present, so an absent option leaves that member unset.
								if (origin is not null)
								{
										this.paramClause.Value = origin.ParamClause;
										if (origin.ParamClauses.HasValue)
										{
												this.paramClauses.Value = origin.ParamClauses.Value;
										}
										this.funDefConstrClause.Value = origin.FunDefConstrClause;
								}
						}
						
						public override int TypeId { get { return SclConstants.FunDefConstr; } }
						
						public SclParamClause ParamClause 
						{
								get { return this.paramClause.Value; }
								// The setter rejects null at once, because this member is required
								// by the node.
								set { this.paramClause.SetValue(value ?? throw new System.ArgumentNullException("value", "ParamClause value can't be null."), this); }
						}
						
						public TBuilder GetParamClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclParamClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclParamClause, TNode, TBuilder>(factory, ref this.paramClause);
						}
						
						public void SetParamClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclParamClause
						{
								this.paramClause.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclParamClause> GetParamClauseSlot()
						{
								return CreateMemberProxy<Builder, SclParamClause>(
										this,
										m => ref m.paramClause
										);
						}
						public SclParamClauses ParamClauses 
						{
								get { return this.paramClauses.Value; }
								// Null is accepted here because the member is optional.
								set { this.paramClauses.SetValue(value, this); }
						}
						
						public TBuilder GetParamClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclParamClauses where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclParamClauses, TNode, TBuilder>(factory, ref this.paramClauses);
						}
						
						public new SclParamClauses.Builder GetParamClausesBuilder()
						{
							// Shorthand for the generic overload, using the default
							// SclParamClauses factory.
							return GetParamClausesBuilder<SclParamClauses, SclParamClauses.Builder>(SclParamClauses.Factory);
						}
						
						
						public void SetParamClausesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclParamClauses
						{
								this.paramClauses.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclParamClauses> GetParamClausesSlot()
						{
								return CreateMemberProxy<Builder, SclParamClauses>(
										this,
										m => ref m.paramClauses
										);
						}
						public SclFunDefConstrClause FunDefConstrClause 
						{
								get { return this.funDefConstrClause.Value; }
								set { this.funDefConstrClause.SetValue(value ?? throw new System.ArgumentNullException("value", "FunDefConstrClause value can't be null."), this); }
						}
						
						public TBuilder GetFunDefConstrClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclFunDefConstrClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
						{
								return GetBuilder<SclFunDefConstrClause, TNode, TBuilder>(factory, ref this.funDefConstrClause);
						}
						
						public void SetFunDefConstrClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclFunDefConstrClause
						{
								this.funDefConstrClause.SetBuilder(builder, this);
						}
	
						public MemberProxy<SclFunDefConstrClause> GetFunDefConstrClauseSlot()
						{
								return CreateMemberProxy<Builder, SclFunDefConstrClause>(
										this,
										m => ref m.funDefConstrClause
										);
						}
						protected override SclFunDefConstr BuildImpl()
						{
								// With an origin, the node is produced through Copy, so This and
								// copy tracking come from the origin node. For each member a
								// nested builder's Build result wins over the stored value.
								if (Origin is not null)
								{
										return Origin.Copy(
												paramClause: paramClause.Builder?.Build() ?? this.paramClause.Value,
												paramClauses: paramClauses.Builder?.Build() ?? this.paramClauses.Value,
												funDefConstrClause: this.funDefConstrClause.GetValue(),
												trackerTokenSource: this.CopyTrackerToken
										);
								}
								
								// Not checking paramClause for null. Validity checked at assignment time.
								// Not checking paramClauses for null. Non-mandatory list or option.
								// Not checking funDefConstrClause for null. Validity checked at assignment time.
								try
								{
										// Without an origin no keyword is passed, and a required
										// member that was never set comes back as an
										// ArgumentNullException.
										return SclEmit.Instance.FunDefConstr(
												funDefConstrClause: this.funDefConstrClause.GetValue(),
												paramClause: paramClause.Builder?.Build() ?? this.paramClause.Value,
												paramClauses: paramClauses.Builder?.Build() ?? this.paramClauses.Value,
												comments: this.Comments
										);
								}
								catch (ArgumentNullException e) 
								{
									// Turns the null-argument failure into the builder's
									// missing-member exception for the member that was not set.
									throw GetMissingMemberException(e);
								}
						}
				}
		}
}
