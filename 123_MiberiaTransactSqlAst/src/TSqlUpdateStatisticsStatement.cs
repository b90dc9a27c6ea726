/*
 * Represents an UPDATE STATISTICS statement as an immutable syntax-tree node. The node holds two
 * keywords, a required name and two optional trailing parts, and exposes them to tree walkers as
 * five numbered slots. Nodes come from internal constructors that reject null required members,
 * from error-node factories, or from the Serializer, which writes and reads the five children in
 * slot order. Changes go through the nested Builder, which starts from an existing node or from
 * nothing and tracks the name and optional parts as values or child builders. BuildImpl then
 * either copies the origin node with the new values or emits a fresh statement.
 */
#pragma warning disable 1591
#pragma warning disable 659
#pragma warning disable 661
#pragma warning disable 162

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// TSqlUpdateStatisticsStatement serves as a base node of a T-SQL abstract syntax tree.
  /// </summary>
	[GrammarElement("UPDATE STATISTICS", true, false)]
	[Category("DML", true, false)]
	public class TSqlUpdateStatisticsStatement: SqlDataManipulationLanguage, ITSqlAst
	{
		/// <summary>
		/// Name for XML node of <see cref="TSqlUpdateStatisticsStatement" /> objects.
		/// </summary>
		public const string NodeName = "UpdateStatisticsStatement";
		/// <summary>
		/// The Slot for node <see cref="Update" />
		/// </summary>
		public readonly SqlKeyword Update;
		/// <summary>
		/// The Slot for node <see cref="Statistics" />
		/// </summary>
		public readonly SqlKeyword Statistics;
		/// <summary>
		/// The Slot for node <see cref="Name" />
		/// </summary>
		public readonly SqlName Name;
		/// <summary>
		/// The Slot for node <see cref="AfterName" />
		/// </summary>
		public readonly Option<TSqlUpdateStatisticsAfterName> AfterName;
		/// <summary>
		/// The Slot for node <see cref="With" />
		/// </summary>
		public readonly Option<TSqlUpdateStatisticsWith> With;

		/// <summary>
		/// Holds the language services' InitToken, copied once by the static constructor, so
		/// loading this type also reads that member of TSqlLanguageServices; every instance
		/// constructor reads this field and discards the value.
		/// </summary>
		private static readonly Nil InitToken;

		static TSqlUpdateStatisticsStatement()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		/// <summary>
		/// Represents a the type of code unit that the node represents
		/// </summary>
		public string CodeUnitCategory
		{
			get
			{
				    			// Fixed for every instance; no field of the node affects it.
				    			return "OTHER";;
			}
		}

        /// <summary>
        /// Gets the kind of element that the code unit represents.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.UpdateStatistics;
        }

        	/// <summary>
    	/// Gets a string with the operation being executed.
    	/// </summary>
    	public string StatisticsOperation
    	{
    		get
    		{
                		    // Reports UPDATE whether or not the optional AfterName or With parts
                		    // are present.
                		    return "UPDATE";;
    		}
    	}

        #region Constructors and Factory
		/// <summary>
		/// Validating constructor without location info: the conditional runs MemberValidation
		/// first, which throws before any field is set if a required member is null, and otherwise
		/// passes update through unchanged; the trailing 0 selects the protected overload that
		/// assigns fields without checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsStatement(
            SqlKeyword update,
            SqlKeyword statistics,
            SqlName name,
            Option<TSqlUpdateStatisticsAfterName> afterName,
            Option<TSqlUpdateStatisticsWith> with
            )
            : this(MemberValidation(update,statistics,name)?update:null,statistics,name,afterName,with, 0)
        {
        }
		/// <summary>
		/// Returns true or throws, never false, so it can sit inside the conditional of a
		/// constructor initializer, where no statement can run.
		/// </summary>
		[ExcludeFromCodeCoverage]
        static private bool MemberValidation(
            SqlKeyword update,
            SqlKeyword statistics,
            SqlName name
            )
        {
            // Checks Update, Statistics and Name in that order and reports only the first missing
            // one; with statistics and name both null, the exception names Statistics. AfterName
            // and With are not checked.
            string failedMember = update == null ? "Update" :
			    statistics == null ? "Statistics" :
			    name == null ? "Name" :
    		    null;
            if(failedMember != null)
			{
				throw new ArgumentNullException(failedMember, "TSqlUpdateStatisticsStatement must not contain null members.");
			}
            return true;
        }

		/// <summary>
		/// Unvalidated constructor, called directly by the Serializer, so deserialized nodes skip
		/// the null checks; __filler only tells this overload apart from the validating one with
		/// the same first five parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsStatement(
            SqlKeyword update,
            SqlKeyword statistics,
            SqlName name,
            Option<TSqlUpdateStatisticsAfterName> afterName,
            Option<TSqlUpdateStatisticsWith> with, int __filler)
			: base(0)
        {
			unchecked { _ = InitToken; }
            Update = update;
            Statistics = statistics;
            Name = name;
            AfterName = afterName;
            With = with;
        }

		/// <summary>
		/// Same validation as the location-free constructor, then forwards to the ref-location
		/// overload, which passes the location to the base with the error flag set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsStatement(
            SqlKeyword update,
            SqlKeyword statistics,
            SqlName name,
            Option<TSqlUpdateStatisticsAfterName> afterName,
            Option<TSqlUpdateStatisticsWith> with,
            ref LocationInfo locationInfo
            )
            : this(ref locationInfo,MemberValidation(update,statistics,name)?update:null,statistics,name,afterName,with)
        {
        }

		[ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsStatement(
            ref LocationInfo locationInfo,
            SqlKeyword update,
            SqlKeyword statistics,
            SqlName name,
            Option<TSqlUpdateStatisticsAfterName> afterName,
            Option<TSqlUpdateStatisticsWith> with
            )
			: base(ref locationInfo, false)
        {
			unchecked {
			_ = InitToken;
			}
            Update = update;
            Statistics = statistics;
            Name = name;
            AfterName = afterName;
            With = with;
        }
		/// <summary>
		/// Error-node constructors leave all five slot fields at their defaults, so Update,
		/// Statistics and Name are null on such nodes; this form lets the caller choose the error
		/// flag, while the ref-location-only form below always passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        {
			unchecked {  _ = InitToken; }
        }

		/// <summary>
		/// Builds the node from raw atom text, as NodeFactory does for text-based error nodes; no
		/// slot field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsStatement(Sequence<PlainAtom> text): base(text)
        {
			unchecked {  _ = InitToken; }
        }
		[ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			unchecked {  _ = InitToken; }
		}
		/// <summary>
		/// Wraps a single atom; slot fields stay at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsStatement(PlainAtom node) : base(node)
        {
			unchecked {  _ = InitToken; }
        }
		#endregion

		/// <summary>
		/// A per-type identification number.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				// Same identifier the Builder returns as TypeId, which ties builders to this node
				// type.
				return TSqlConstants.UpdateStatisticsStatement;
			}
		}
        
		/// <summary>
		/// Fills an instance of the struct <see cref="T:Zenletia.Common.AST.Slot"/> with the slot criteria
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order matches the field order and the Serializer's write order: 0 Update, 1
			// Statistics, 2 Name, 3 AfterName, 4 With. The optional slots fill through the Option
			// itself, so how an absent part looks is left to Option.Fill; any index outside 0 to 4
			// throws.
			switch (index)
			{
				case 0:
					return slot.Fill(Update);
				case 1:
					return slot.Fill(Statistics);
				case 2:
					return slot.Fill(Name);
				case 3:
					return AfterName.Fill(ref slot);
				case 4:
					return With.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// The number of slots that <see cref="TSqlUpdateStatisticsStatement"/> contain
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must equal the number of cases in GetSlot; a count of 6 would make a walker request
			// index 5 and hit the ArgumentException.
			get { return 5; }
		}
		#region Factory
        #region Node builder
        /// <summary>
        /// The factory object that is used to create instances of <see cref="TSqlUpdateStatisticsStatement" />.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdateStatisticsStatement, Builder> Factory => factory ?? ( factory = new NodeFactory() );
        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

		/// <summary>
		/// Supplies error nodes and builders for this type to the generic factory base.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlUpdateStatisticsStatement, Builder>
        {
			[ExcludeFromCodeCoverage]
            protected override TSqlUpdateStatisticsStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsStatement(ref location);
            }
			[ExcludeFromCodeCoverage]
            protected override TSqlUpdateStatisticsStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsStatement(text);
            }
            /// <summary>
            /// Wraps an existing node in a Builder so its parts can be changed; a null node gives
            /// an empty builder.
            /// </summary>
            public override Builder CreateBuilder(TSqlUpdateStatisticsStatement node)
            {
                return new Builder(node);
            }
        }
        #endregion

		#region Serialization
        
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842675382;
        
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can find it
		/// without a direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TSqlUpdateStatisticsStatement>
        {
            
			[ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }
			[ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlUpdateStatisticsStatement node, SerializerContext ctx)
            {
                // Write order Update, Statistics, Name, AfterName, With must mirror the read order
                // in CreateObject; swapping two writes would make the reads cast the wrong child.
                ctx.Write(node.Update);
                ctx.Write(node.Statistics);
                ctx.Write(node.Name);
                node.AfterName.Serialize(ctx);
                node.With.Serialize(ctx);
            }
			[ExcludeFromCodeCoverage]
            protected override TSqlUpdateStatisticsStatement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three ctx.Read calls consume
                // children in the order WriteChildren wrote them; the final 0 selects the
                // unvalidated constructor.
                return new TSqlUpdateStatisticsStatement((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlName)ctx.Read(), Option<TSqlUpdateStatisticsAfterName>.Read(ctx), Option<TSqlUpdateStatisticsWith>.Read(ctx), 0);
            }

        }
		#endregion

		#region Builder
        /// <summary>
        /// The builder object that allow to modify immutable instances of <see cref="TSqlUpdateStatisticsStatement"/>.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TSqlUpdateStatisticsStatement>
        {
            /// <summary>
            /// Copies only Name and whichever optional parts are present; Update and Statistics
            /// have no builder member, so BuildImpl takes them from the origin through Copy or
            /// leaves them to the emitter.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(TSqlUpdateStatisticsStatement origin = null): base(origin)
            {
                if(origin != null)
                {
					name.Value = origin.Name;
                    if (origin.AfterName.HasValue)
						afterName.Value = origin.AfterName.Value;
                    if (origin.With.HasValue)
						with.Value = origin.With.Value;
                }
            }
			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get
				{
					return TSqlConstants.UpdateStatisticsStatement;
				}
			}

            #region buildable/node members
            
            Member<SqlName> name;
			[ExcludeFromCodeCoverage]
            public SqlName Name
            {
                get { return name.Value; }
                set {
                    // Only the name is guarded against null; AfterName and With accept null.
                    if (value == null) throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    name.SetValue(value, this);
                }
            }
			[ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref, so the base helper works on this builder's own
                // field rather than a copy.
                return GetBuilder(factory, ref name);
            }
			[ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// A componentized slot proxy which can be updated with a relative change by the visitor.
            /// </summary>
			[ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The delegate returns a ref to the field, letting the proxy read and replace the
                // name in this builder instance later.
                return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.name; });
            }
            Member<TSqlUpdateStatisticsAfterName> afterName;
			[ExcludeFromCodeCoverage]
            public TSqlUpdateStatisticsAfterName AfterName
            {
                get { return afterName.Value; }
                set {
                    afterName.SetValue(value, this);
                }
            }
			[ExcludeFromCodeCoverage]
            public TBuilder GetAfterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlUpdateStatisticsAfterName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref afterName);
            }
			[ExcludeFromCodeCoverage]
            public void SetAfterNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlUpdateStatisticsAfterName
            {
                afterName.SetBuilder(builder, this);
            }
            /// <summary>
            /// A componentized slot proxy which can be updated with a relative change by the visitor.
            /// </summary>
			[ExcludeFromCodeCoverage]
            public MemberProxy<TSqlUpdateStatisticsAfterName> GetAfterNameSlot()
            {
                return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.afterName; });
            }
            Member<TSqlUpdateStatisticsWith> with;
			[ExcludeFromCodeCoverage]
            public TSqlUpdateStatisticsWith With
            {
                get { return with.Value; }
                set {
                    with.SetValue(value, this);
                }
            }
			[ExcludeFromCodeCoverage]
            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlUpdateStatisticsWith
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref with);
            }
            /// <summary>
            /// Shortcut that uses the With node's own Factory, so callers need not name the builder
            /// types.
            /// </summary>
            public TSqlUpdateStatisticsWith.Builder GetWithBuilder() 
            {
                return GetWithBuilder(TSqlUpdateStatisticsWith.Factory);
            }
			[ExcludeFromCodeCoverage]
            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlUpdateStatisticsWith
            {
                with.SetBuilder(builder, this);
            }
            /// <summary>
            /// A componentized slot proxy which can be updated with a relative change by the visitor.
            /// </summary>
			[ExcludeFromCodeCoverage]
            public MemberProxy<TSqlUpdateStatisticsWith> GetWithSlot()
            {
                return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.with; });
            }

			#endregion

            #region Impl-Build
			[ExcludeFromCodeCoverage]
			protected override TSqlUpdateStatisticsStatement BuildImpl()
			{
				// With an origin, the keywords and any part not given come from the origin through
				// Copy, and a child builder set for an optional part wins over its stored value;
				// if only With was edited through GetWithBuilder, With comes from that builder and
				// AfterName from the value copied in the constructor.
				if (Origin != null)
				{
					return Origin.Copy(
                        name.GetValue(),
                        Option.New(afterName.Builder?.Build() ?? afterName.Value),
                        Option.New(with.Builder?.Build() ?? with.Value)
						, CopyTrackerToken);
				}
				// Without an origin, a fresh statement is emitted from the name, the optional
				// parts and the builder's Comments; any ArgumentNullException raised while
				// emitting is rethrown through GetMissingMemberException.
				try
				{
					return TSqlEmit.Instance.UpdateStatisticsStatement(
						name.GetValue(),
                        afterName.Builder?.Build() ?? afterName.Value,
                        with.Builder?.Build() ?? with.Value,
                        Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			#endregion
        }
		#endregion
		#endregion
		#region IContentEquivalent
		[ExcludeFromCodeCoverage]
		public new TSqlUpdateStatisticsStatement Copy(
			SqlName name = null,
			Option<TSqlUpdateStatisticsAfterName>? afterName = default,
			Option<TSqlUpdateStatisticsWith>? with = default,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// A null or default argument keeps this node's value: Copy(name: n) keeps both
			// optional parts, while passing an empty Option replaces a part with an absent one.
			// Update and Statistics are carried over unchanged.
			var copy = TSqlEmit.Instance.CreateUpdateStatisticsStatement(
				this.Update,
				this.Statistics,
				name ?? this.Name,
				afterName ?? this.AfterName,
				with ?? this.With
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to every slot in slot order, the keywords included, and
			// emits a new node from the results.
			return TSqlEmit.Instance.CreateUpdateStatisticsStatement( ctx.Apply(Update), ctx.Apply(Statistics), ctx.Apply(Name), ctx.Apply(AfterName), ctx.Apply(With) );}

		#endregion
		#region LanguageServices
		/// <summary>
		/// Binds this node to the T-SQL language services instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		#endregion
	}
}

#pragma warning restore 1591
#pragma warning restore 162
