/*
 * Holds a node with an optional ForSecondary child and two required children: the Set keyword and
 * the Value option. The validating constructors reject a null Set or Value but never check
 * ForSecondary. The error constructors leave Set and Value null and ForSecondary at its default.
 * Children are indexed 0 to 2 as ForSecondary, Set, Value, and GetSlot, Replace and the Serializer
 * all keep that order. Copy can replace ForSecondary and Value but always keeps Set. The Builder
 * exposes only those two members and builds either a modified copy of its origin or a fresh node
 * through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	#region TSql XML Nodes
	/// <summary>
	/// Represents the element kind ScopedConfigurationSetOption.
	/// </summary>
    public class TSqlScopedConfigurationSetOption : TSqlCompound, ITSqlAlterDatabaseScopedBody
	{
		#region Members

		#region Instance members
		/// <summary>
		/// Absence is carried by the Option itself, tested through HasValue in the Builder, so this
		/// member needs no null check.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<TSqlForSecondary> ForSecondary;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Set;
		public readonly ITSqlAlterDatabaseScopedOption Value;
		#endregion

		#region Instance msre
		#endregion
		#endregion

		#region static information
		public const string NodeName= "ScopedConfigurationSetOption";
		private static NodeFactory factory;

		private const long uniqueKey = 639276723841999290L;
		#endregion

		#region Constructors
		/// <summary>
		/// Only Set and Value are checked, with Set first, so when both are null the exception
		/// names Set; forSecondary may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword set,
            ITSqlAlterDatabaseScopedOption value)
		{
			if((object)set == null)
			{
				throw new ArgumentNullException("Set", "TSqlScopedConfigurationSetOption must not contain null members.");
			}
			else if((object)value == null)
			{
				throw new ArgumentNullException("Value", "TSqlScopedConfigurationSetOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation returns true or throws, so the ternary always forwards forSecondary and
		/// never default. Running it in the argument list rejects bad input before the base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlScopedConfigurationSetOption(Zenletia.Common.AST.Option<TSqlForSecondary> forSecondary, Miberia.AnsiSql.AST.SqlKeyword set, ITSqlAlterDatabaseScopedOption value) : this(MemberValidation(set, value) ? forSecondary : default, set, value, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlScopedConfigurationSetOption(Zenletia.Common.AST.Option<TSqlForSecondary> forSecondary, Miberia.AnsiSql.AST.SqlKeyword set, ITSqlAlterDatabaseScopedOption value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, value) ? forSecondary : default, set, value) { }

		/// <summary>
		/// Unchecked constructor that the Serializer calls. __filler only separates its signature
		/// from the internal three-argument one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlScopedConfigurationSetOption(
            Zenletia.Common.AST.Option<TSqlForSecondary> forSecondary,
            Miberia.AnsiSql.AST.SqlKeyword set,
            ITSqlAlterDatabaseScopedOption value,
            int __filler) : base(0)
		{
            this.ForSecondary = forSecondary;
            this.Set = set;
            this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlScopedConfigurationSetOption(ref Zenletia.Common.AST.LocationInfo locationInfo,
            Zenletia.Common.AST.Option<TSqlForSecondary> forSecondary,
            Miberia.AnsiSql.AST.SqlKeyword set,
            ITSqlAlterDatabaseScopedOption value) : base(ref locationInfo, false)
		{
            this.ForSecondary = forSecondary;
            this.Set = set;
            this.Value = value;
		}

		/// <summary>
		/// ForSecondary is not assigned here. Option is a struct, since Copy takes it as a nullable
		/// value, so this readonly field keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlScopedConfigurationSetOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
            this.Set = null;
            this.Value = null;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlScopedConfigurationSetOption(Sequence<PlainAtom> text) : base(text)
		{
            this.Set = null;
            this.Value = null;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlScopedConfigurationSetOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
            this.Set = null;
            this.Value = null;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlScopedConfigurationSetOption(PlainAtom node) : base(node)
		{
            this.Set = null;
            this.Value = null;
		}
		#endregion

		#region Methods
		#region Instance methods
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get{return TSqlConstants.ScopedConfigurationSetOption;}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            // At index 0 the Option fills the slot itself, so Option.Fill handles an empty
            // ForSecondary. Indexes 1 and 2 are Set and Value, and any other index throws. Keep
            // this in step with SlotCount.
            switch (index)
            {
			case 0:
				return this.ForSecondary.Fill(ref slot);
			case 1:
				return slot.Fill(this.Set);
			case 2:
				return slot.Fill(this.Value);
                default: throw new ArgumentException("Index out of bounds");
            }
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get{
                return 3;
			}
		}

		#region Generated Code
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlScopedConfigurationSetOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current member. forSecondary is a nullable Option, so passing
		/// any Option, even an empty one, replaces ForSecondary, while omitting it keeps this
		/// node's value. For example, Copy(value: v) keeps ForSecondary and Set and swaps only
		/// Value. Set cannot be overridden.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlScopedConfigurationSetOption Copy(
#region Parameters
			Option<TSqlForSecondary>? forSecondary = null,
			ITSqlAlterDatabaseScopedOption value = null,
			ICopyTrackerTokenSource trackerTokenSource = null
#endregion
)
		{
			var newNode = TSqlEmit.Instance.CreateScopedConfigurationSetOption(
#region Arguments
			forSecondary.HasValue ? forSecondary.Value : this.ForSecondary,
			this.Set,
			value ?? this.Value
#endregion
			);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
		}

		/// <summary>
		/// Applies ctx to each of the three children in slot order and rebuilds the node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateScopedConfigurationSetOption(
#region Arguments
			ctx.Apply<TSqlForSecondary>(ForSecondary),
			ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Set),
			ctx.Apply<ITSqlAlterDatabaseScopedOption>(Value)
#endregion
			);
		}

		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlScopedConfigurationSetOption, Builder>
		{
			protected override TSqlScopedConfigurationSetOption CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlScopedConfigurationSetOption(ref location);
			}

			protected override TSqlScopedConfigurationSetOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlScopedConfigurationSetOption(text);
			}

			public override Builder CreateBuilder(TSqlScopedConfigurationSetOption node)
			{
				return new Builder(node);
			}
		}
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlScopedConfigurationSetOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

            /// <summary>
            /// ForSecondary writes itself first, so CreateObject must read it with Option.Read
            /// before the two ctx.Read calls.
            /// </summary>
            protected override void WriteChildren(TSqlScopedConfigurationSetOption node, SerializerContext ctx)
			{
				node.ForSecondary.Serialize(ctx);
				ctx.Write(node.Set);
				ctx.Write(node.Value);
			}

			/// <summary>
			/// Arguments evaluate left to right, so the reads run in the written order:
			/// ForSecondary, then Set, then Value. The filler constructor skips MemberValidation.
			/// </summary>
			protected override TSqlScopedConfigurationSetOption CreateObject(SerializerContext ctx)
			{
				return new TSqlScopedConfigurationSetOption(Zenletia.Common.AST.Option<TSqlForSecondary>.Read(ctx),
					((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())),
					((ITSqlAlterDatabaseScopedOption)(ctx.Read())), 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlScopedConfigurationSetOption>
		{
			/// <summary>
			/// Builder state exists only for ForSecondary and Value; Set cannot be changed through
			/// this builder.
			/// </summary>
			private BaseBuilder.Member<TSqlForSecondary> forSecondary;
			private BaseBuilder.Member<ITSqlAlterDatabaseScopedOption> value;

			/// <summary>
			/// Copies the origin's ForSecondary only when it holds a value, and leaves the member
			/// unset otherwise; Value is copied unconditionally.
			/// </summary>
			public Builder(TSqlScopedConfigurationSetOption origin = null) : base(origin)
			{
				if(origin != null)
				{
					if(origin.ForSecondary.HasValue)
					{
						this.forSecondary.Value = origin.ForSecondary.Value;
					}
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId {
				get {
					return TSqlConstants.ScopedConfigurationSetOption;
				}
			}

			#region Builder Members
			/// <summary>
			/// Unlike Value, this setter accepts null, matching the optional child.
			/// </summary>
			public TSqlForSecondary ForSecondary
			{
				get { return this.forSecondary.Value; }
				set { var t = value; this.forSecondary.SetValue(t, this); }
			}

			/// <summary>
			/// Works on the forSecondary member by reference. BuildImpl prefers whatever builder
			/// that member holds over its stored value.
			/// </summary>
			public TBuilder GetForSecondaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlForSecondary where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<TSqlForSecondary, TNode, TBuilder>(factory, ref this.forSecondary);
			}

			public void SetForSecondaryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TSqlForSecondary
			{
				this.forSecondary.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlForSecondary> GetForSecondarySlot()
			{
				// The static lambda returns the builder's field by reference, so the proxy reads
				// and writes the member on this builder.
				return CreateMemberProxy(this, new MemberAccessor<TSqlForSecondary, Builder>(static builder => ref builder.forSecondary));
			}

			public ITSqlAlterDatabaseScopedOption Value
			{
				get { return this.value.Value; }
				// Null is rejected because Value is a required child.
				set { if(value == null) {
				throw new ArgumentNullException("value", "Value value can't be null."); 
				}
 this.value.SetValue(value, this); }
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlAlterDatabaseScopedOption where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<ITSqlAlterDatabaseScopedOption, TNode, TBuilder>(factory, ref this.value);
			}

			public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ITSqlAlterDatabaseScopedOption
			{
				this.value.SetBuilder(builder, this);
			}

			public MemberProxy<ITSqlAlterDatabaseScopedOption> GetValueSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<ITSqlAlterDatabaseScopedOption, Builder>(static builder => ref builder.value));
			}
			#endregion

			#region Instance Methods
			/// <summary>
			/// With an origin, ForSecondary comes from the member's builder when one is set, and
			/// from its stored value otherwise. It is wrapped by Option.New, so the copy always
			/// receives an explicit ForSecondary. Value comes from GetValue, and Set stays the
			/// origin's. Without an origin, TSqlEmit builds from Value, ForSecondary and Comments,
			/// and an ArgumentNullException from that call is rethrown as
			/// GetMissingMemberException's result.
			/// </summary>
			protected override TSqlScopedConfigurationSetOption BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(forSecondary: Option.New<TSqlForSecondary>(((IBuilder<TSqlForSecondary>)forSecondary.Builder)?.Build() ?? this.forSecondary.Value),
					value: this.value.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.ScopedConfigurationSetOption(this.value.GetValue(),
					((IBuilder<TSqlForSecondary>)forSecondary.Builder)?.Build() ?? this.forSecondary.Value, Comments);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
			#endregion
		}
		#endregion
		#endregion

		#region XML Documentation
		#endregion
		#endregion
    }
	#endregion
}
