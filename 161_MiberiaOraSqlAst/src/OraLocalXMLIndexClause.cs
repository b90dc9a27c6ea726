/*
 * Models a LOCAL XML-index clause as an immutable syntax node: a required LOCAL keyword, then an
 * optional opening parenthesis, an optional partition-parameter sequence and an optional closing
 * parenthesis. GetSlot numbers these children 0 to 3, and Replace and the serializer handle them
 * in that order. Copy and the nested Builder treat the two parentheses as switches rather than
 * nodes: true means the standard punctuator, false means an empty Option, and null means keep what
 * exists. New and copied nodes are produced through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraLocalXMLIndexClause : OraCompound
	{
		/// <summary>
		/// Required member; the validating constructors throw ArgumentNullException with parameter
		/// name "Local" when it is null.
		/// </summary>
		public new readonly SqlKeyword Local;
		/// <summary>
		/// Optional; Copy and the Builder represent this and Rpar as bool? flags instead of
		/// punctuator nodes.
		/// </summary>
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<OraPartitionXMLIndexParametersClauseSeq> ParitionXMLIndexParametersClauseSeq;
		public readonly Option<SqlPunctuator> Rpar;

		public const string NodeName = "LocalXMLIndexClause";

		/// <summary>
		/// Filled on first read of the Factory property and reused after that.
		/// </summary>
		static OraLocalXMLIndexClause.NodeFactory factory;
		/// <summary>
		/// Returned as the nested Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723779900741L;

		/// <summary>
		/// MemberValidation runs before the fields are assigned, so a null keyword throws and no
		/// node is built; the optional members are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalXMLIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq, Option<SqlPunctuator> rpar)
			: this(MemberValidation(local) ? local : null, lpar, paritionXMLIndexParametersClauseSeq, rpar, 0)
		{
		
		}
		/// <summary>
		/// Returns true only so it can be used as a condition in constructor chaining; for null it
		/// throws instead of returning false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword local)
		{
			string nameOf_local_ = local == null ? "Local" : null;
			if (nameOf_local_ != null)
			{
				throw new ArgumentNullException(nameOf_local_, "OraLocalXMLIndexClause must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter only tells this overload apart from the validating one, and it does no
		/// null check; the serializer's CreateObject calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLocalXMLIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq, Option<SqlPunctuator> rpar, int __filler)
			: base(0)
		{
			this.Local = local;
			this.Lpar = lpar;
			this.ParitionXMLIndexParametersClauseSeq = paritionXMLIndexParametersClauseSeq;
			this.Rpar = rpar;
		}
		/// <summary>
		/// Validates like the location-free constructor and also passes the source location to the
		/// base with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLocalXMLIndexClause(SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(local) ? local : null, lpar, paritionXMLIndexParametersClauseSeq, rpar)
		{
		
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalXMLIndexClause(ref LocationInfo locationInfo, SqlKeyword local, Option<SqlPunctuator> lpar, Option<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, false)
		{
			this.Local = local;
			this.Lpar = lpar;
			this.ParitionXMLIndexParametersClauseSeq = paritionXMLIndexParametersClauseSeq;
			this.Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalXMLIndexClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		
		}
		/// <summary>
		/// Used by NodeFactory for an error node built from raw text; Local is left null and the
		/// three Options keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLocalXMLIndexClause(Sequence<PlainAtom> text)
			: base(text)
		{
		
		}
		/// <summary>
		/// Passes true as the error flag; NodeFactory uses this for error nodes built from a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLocalXMLIndexClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		
		}
		[ExcludeFromCodeCoverage]
		protected OraLocalXMLIndexClause(PlainAtom node)
			: base(node)
		{
		
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LocalXMLIndexClause;
			}
		}
		/// <summary>
		/// Index 0 is the keyword. Indexes 1 to 3 are the opening parenthesis, the sequence and the
		/// closing parenthesis, each filled through its Option. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Local);
				case 1:
					return Lpar.Fill(ref slot);
				case 2:
					return ParitionXMLIndexParametersClauseSeq.Fill(ref slot);
				case 3:
					return Rpar.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		/// <summary>
		/// Has to match the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraLocalXMLIndexClause, OraLocalXMLIndexClause.Builder> Factory
		{
			get
			{
				return OraLocalXMLIndexClause.factory ?? (OraLocalXMLIndexClause.factory = new OraLocalXMLIndexClause.NodeFactory());
			}
		}
		/// <summary>
		/// A null argument keeps the existing child. For lpar and rpar, true installs the shared
		/// Lpar or Rpar punctuator and false removes it. For example, Copy(lpar: false) returns a
		/// node without the opening parenthesis but with the same keyword, sequence and closing
		/// parenthesis. A supplied sequence Option replaces the current one even when it is empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLocalXMLIndexClause Copy(bool? lpar = default, Option<OraPartitionXMLIndexParametersClauseSeq>? paritionXMLIndexParametersClauseSeq = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraLocalXMLIndexClause _node = OraEmit.Instance.CreateLocalXMLIndexClause(this.Local, lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Option.Empty) : this.Lpar, paritionXMLIndexParametersClauseSeq.HasValue ? paritionXMLIndexParametersClauseSeq.Value : this.ParitionXMLIndexParametersClauseSeq, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Option.Empty) : this.Rpar);
			TrackCopy(_node, trackerTokenSource);
			return _node;
		}

		/// <summary>
		/// Runs each of the four children through the context in slot order and builds a new node
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLocalXMLIndexClause(ctx.Apply<SqlKeyword>(Local), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraPartitionXMLIndexParametersClauseSeq>(ParitionXMLIndexParametersClauseSeq), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLocalXMLIndexClause, OraLocalXMLIndexClause.Builder>
		{
			protected override OraLocalXMLIndexClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLocalXMLIndexClause(ref location);
			}

			protected override OraLocalXMLIndexClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLocalXMLIndexClause(text);
			}

			public override OraLocalXMLIndexClause.Builder CreateBuilder(OraLocalXMLIndexClause node)
			{
				return new OraLocalXMLIndexClause.Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export attribute lets composition discover this serializer as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraLocalXMLIndexClause>
		{
			public override long Key
			{
				get
				{
					return OraLocalXMLIndexClause.uniqueKey;
				}
			}

			/// <summary>
			/// Writes the keyword followed by the three Options in slot order; CreateObject reads
			/// them back in exactly this order.
			/// </summary>
			protected override void WriteChildren(OraLocalXMLIndexClause node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Local);
				node.Lpar.Serialize(ctx);
				node.ParitionXMLIndexParametersClauseSeq.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override OraLocalXMLIndexClause CreateObject(SerializerContext ctx)
			{
				return new OraLocalXMLIndexClause((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<OraPartitionXMLIndexParametersClauseSeq>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Holds the parentheses as bool? flags and the sequence as a Member that can carry either
		/// a value or a child builder; the keyword is not stored here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLocalXMLIndexClause>
		{
			bool? lpar;
			Member<OraPartitionXMLIndexParametersClauseSeq> paritionXMLIndexParametersClauseSeq;
			bool? rpar;

			/// <summary>
			/// Inside each if, HasValue is already true, so a flag becomes true when the origin has
			/// that parenthesis and stays null when it does not. BuildImpl's Copy reads null as
			/// "keep the origin's child", which is the absent parenthesis.
			/// </summary>
			public Builder(OraLocalXMLIndexClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}
					if (origin.ParitionXMLIndexParametersClauseSeq.HasValue)
					{
						this.paritionXMLIndexParametersClauseSeq.Value = origin.ParitionXMLIndexParametersClauseSeq.Value;
					}
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.LocalXMLIndexClause;
				}
			}

			/// <summary>
			/// null means unspecified, true present and false absent. Setting it calls SetModified
			/// directly, because a plain flag has no Member to record the change.
			/// </summary>
			public bool? Lpar
			{
				get
				{
					return this.lpar;
				}
				set
				{
					this.lpar = value;
					SetModified();
				}
			}
			public OraPartitionXMLIndexParametersClauseSeq ParitionXMLIndexParametersClauseSeq
			{
				get
				{
					return this.paritionXMLIndexParametersClauseSeq.Value;
				}
				set
				{
					this.paritionXMLIndexParametersClauseSeq.SetValue(value, this);
				}
			}
			/// <summary>
			/// Hands a reference to the member field to the base GetBuilder, so the returned child
			/// builder is tied to this builder's sequence slot.
			/// </summary>
			public TBuilder GetParitionXMLIndexParametersClauseSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPartitionXMLIndexParametersClauseSeq
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<OraPartitionXMLIndexParametersClauseSeq, TNode, TBuilder>(factory, ref this.paritionXMLIndexParametersClauseSeq);
			}
			/// <summary>
			/// Same as the generic overload, using the sequence type's own Factory and Builder.
			/// </summary>
			public OraPartitionXMLIndexParametersClauseSeq.Builder GetParitionXMLIndexParametersClauseSeqBuilder()
			{
				return GetParitionXMLIndexParametersClauseSeqBuilder<OraPartitionXMLIndexParametersClauseSeq, OraPartitionXMLIndexParametersClauseSeq.Builder>(OraPartitionXMLIndexParametersClauseSeq.Factory);
			}
			public void SetParitionXMLIndexParametersClauseSeqBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPartitionXMLIndexParametersClauseSeq
			{
				this.paritionXMLIndexParametersClauseSeq.SetBuilder(builder, this);
			}
			/// <summary>
			/// The lambda returns the field by reference, so the proxy reads and writes the member
			/// in place.
			/// </summary>
			public MemberProxy<OraPartitionXMLIndexParametersClauseSeq> GetParitionXMLIndexParametersClauseSeqSlot()
			{
				return CreateMemberProxy<OraLocalXMLIndexClause.Builder, OraPartitionXMLIndexParametersClauseSeq>(this, builder => ref builder.paritionXMLIndexParametersClauseSeq);
			}
			/// <summary>
			/// Same three states as Lpar; setting it marks the builder modified.
			/// </summary>
			public bool? Rpar
			{
				get
				{
					return this.rpar;
				}
				set
				{
					this.rpar = value;
					SetModified();
				}
			}

			/// <summary>
			/// An attached child builder for the sequence takes precedence over a stored value.
			/// With an origin, the flags go to Copy unchanged, so null keeps the origin's
			/// parentheses. Without an origin, OraEmit builds the node from the flags, the sequence
			/// and Comments, and an ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraLocalXMLIndexClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(lpar, Option.New<OraPartitionXMLIndexParametersClauseSeq>((paritionXMLIndexParametersClauseSeq.Builder as IBuilder<OraPartitionXMLIndexParametersClauseSeq>)?.Build() ?? paritionXMLIndexParametersClauseSeq.Value), rpar, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.LocalXMLIndexClause(lpar, (paritionXMLIndexParametersClauseSeq.Builder as IBuilder<OraPartitionXMLIndexParametersClauseSeq>)?.Build() ?? paritionXMLIndexParametersClauseSeq.Value, rpar, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
