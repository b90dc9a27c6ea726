/*
 * Defines the program node of a DsBasicExpr tree, an immutable node that holds one sequence of
 * expressions in its single slot. Normal creation goes through the emitter, whose Create method
 * calls the checking constructors. Error nodes come from the factory, and deserialization uses the
 * constructor that skips the check. The nested Builder gathers changes, then produces either a
 * tracked copy of its origin or a new program.
 */
using System;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using ReplacerFunc = System.Func<Zenletia.Common.Tools.ReplacerContext, Zenletia.Common.AST.Compound>;
using System.ComponentModel.Composition;
using static Snowflake.Ds.DsBasicExpr.AST.DsBasicExprConstants;
using Factory = Zenletia.Common.AST.Factory<Snowflake.Ds.DsBasicExpr.AST.DsBasicExprProg, Snowflake.Ds.DsBasicExpr.AST.DsBasicExprProg.Builder>;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprProg : DsBasicExprCompound, ICompilationUnit
    {
		public readonly Sequence<DsBasicExprExpression> Exprs;
		public const string NodeName = "Prog";
		/// <summary>
		/// The check runs before delegation: it throws for null and otherwise returns true, so
		/// exprs is passed on.
		/// </summary>
		[ExcludeFromCodeCoverage] internal DsBasicExprProg(Sequence<DsBasicExprExpression> exprs) : this(MemberValidation(exprs) ? exprs : default(Sequence<DsBasicExprExpression>), 0) {
		}
		[ExcludeFromCodeCoverage] private static bool MemberValidation(Sequence<DsBasicExprExpression> exprs) {
			// The exception names the Exprs member, which Builder turns into a missing-member
			// error.
			string paramName = exprs == null ? nameof(Exprs) : null;
			if (paramName != null) {
				throw new ArgumentNullException(paramName, "DsBasicExprProg must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int argument only gives this constructor a distinct signature; it skips the null
		/// check and is what the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage] protected DsBasicExprProg(Sequence<DsBasicExprExpression> exprs, int __filler) : base(0) {
			this.Exprs = exprs;
		}
		[ExcludeFromCodeCoverage] internal DsBasicExprProg(Sequence<DsBasicExprExpression> exprs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exprs) ? exprs : default(Sequence<DsBasicExprExpression>)) {
		}
		/// <summary>
		/// Passes isError false, so a program created with a location is a normal node, not an
		/// error node.
		/// </summary>
		[ExcludeFromCodeCoverage] protected DsBasicExprProg(ref LocationInfo locationInfo, Sequence<DsBasicExprExpression> exprs) : base(ref locationInfo, false) {
			this.Exprs = exprs;
		}
		[ExcludeFromCodeCoverage] protected DsBasicExprProg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// These error-node constructors take raw text or a location; the factory below uses them,
		/// and Exprs is left unset.
		/// </summary>
		[ExcludeFromCodeCoverage] protected internal DsBasicExprProg(Sequence<PlainAtom> text) : base(text) {
		}
		[ExcludeFromCodeCoverage] protected internal DsBasicExprProg(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage] protected DsBasicExprProg(PlainAtom node) : base(node) {
		}
		[ExcludeFromCodeCoverage] protected override int AstType {
			get { return DsBasicExprConstants.Prog; }
		}
		/// <summary>
		/// Slot 0 is the expression sequence; any other index throws, which matches SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return this.Exprs.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage] protected override int SlotCount {
			get { return 1; }
		}
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage] public static Factory Factory {
			// Created on first access, then cached in the field above.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage] private class NodeFactory : Factory {
			[ExcludeFromCodeCoverage] protected override DsBasicExprProg CreateErrorNode(ref LocationInfo location) {
				return new DsBasicExprProg(ref location);
			}
			[ExcludeFromCodeCoverage] protected override DsBasicExprProg CreateErrorNode(Sequence<PlainAtom> text) {
				return new DsBasicExprProg(text);
			}

			[ExcludeFromCodeCoverage] public override Builder CreateBuilder(DsBasicExprProg node) {
				return new Builder(node);
			}
		}
		/// <summary>
		/// A null exprs keeps the current expressions; the copy goes through CreateProg and is
		/// recorded with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage] public DsBasicExprProg Copy(Sequence<DsBasicExprExpression> exprs = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = DsBasicExprEmit.Instance.CreateProg(exprs ?? this.Exprs);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node from the replacer's result for the expressions.
			return DsBasicExprEmit.Instance.CreateProg(ctx.Apply(this.Exprs));
		}
		/// <summary>
		/// Key that identifies this node's serializer.
		/// </summary>
		const long uniqueKey = 639276723401820867;
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage] internal class Serializer : CompoundSerializer<DsBasicExprProg> {
			public override long Key {
				get { return uniqueKey; }
			}
			protected override void WriteChildren(DsBasicExprProg node, SerializerContext ctx) {
				node.Exprs.Serialize(ctx);
			}
			/// <summary>
			/// Reads the children in the order WriteChildren writes them and builds the node with
			/// the unchecked constructor.
			/// </summary>
			protected override DsBasicExprProg CreateObject(SerializerContext ctx) {
				var _exprs = Sequence<DsBasicExprExpression>.Read(ctx);
				return new DsBasicExprProg(_exprs, 0);
			}
		}
		[ExcludeFromCodeCoverage] public class Builder : CompoundBuilder<DsBasicExprProg> {
			public Builder(DsBasicExprProg origin = null) : base(origin) {
				if (origin != null) {
					this.exprs = origin.Exprs;
				}
			}
			public override int TypeId {
				get { return DsBasicExprConstants.Prog; }
			}
			private Sequence<DsBasicExprExpression> exprs;
			private SequenceBuilder<DsBasicExprExpression> exprsBuilder;
			public SequenceBuilder<DsBasicExprExpression> ExprsBuilder {
				// The sequence builder is created lazily from the current exprs.
				get { return this.exprsBuilder ?? (this.exprsBuilder = this.CreateSequenceBuilder(this.exprs)); }
			}
			public Sequence<DsBasicExprExpression> Exprs { get {
				return this.exprs;
			}
			// Setting Exprs marks the builder modified and drops any pending sequence builder, so
			// the new value is the one used.
			set {
				this.exprs = value;
				this.SetModified();
				this.exprsBuilder = null;
			} }
			/// <summary>
			/// Pending sequence-builder edits win over exprs. With an origin the result is a
			/// tracked copy; without one it is a new program, and an ArgumentNullException becomes
			/// a missing-member exception.
			/// </summary>
			protected override DsBasicExprProg BuildImpl() {
				if (this.Origin is not null) {
					return this.Origin.Copy(this.exprsBuilder?.Build() ?? this.exprs, this.CopyTrackerToken);
				} else {
					try {
						return DsBasicExprEmit.Instance.Prog(this.exprsBuilder?.Build() ?? this.exprs);
					} catch (ArgumentNullException ex) {
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
