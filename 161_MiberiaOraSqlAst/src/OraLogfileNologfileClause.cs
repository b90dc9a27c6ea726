/*
 * Defines an immutable syntax-tree node for a logfile/nologfile clause, with its factory,
 * serializer and mutable builder. The node has one required keyword and two optional members, a
 * label-with-colon and a log file name, held as Option values. Only the keyword is null-checked by
 * MemberValidation, and the two options may be empty. GetSlot, Replace and the serializer all
 * handle the members in the same order: keyword, label, file name. The builder stores the keyword
 * as a plain field and each optional member as a slot that can also hold a nested builder;
 * BuildImpl either copies its origin or creates a fresh node through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// A set of immutable tree nodes representing the grammar element
	/// <c>LogfileNologfileClause</c> in the grammar file. 
	/// The generated elements that represent this grammar element 
	/// are declared in <c>OraLogfileNologfileClause.cs</c>.
	/// <para>
	/// No aliases.
	/// </para>
	/// </summary>
	public class OraLogfileNologfileClause
		: OraCompound, IOraOpaqueFormat
	{
		#region Members
		/// <summary>
		/// <para>
		/// No aliases.
		/// </para>
		/// </summary>
		public readonly OraLogfileNologfileKeyword LogfileNologfile;

		/// <summary>
		/// <para>
		/// No aliases.
		/// </para>
		/// </summary>
		public readonly Option<global::Miberia.AnsiSql.AST.SqlLabelNameColon> LabelNameColon;

		/// <summary>
		/// <para>
		/// Name of a file to log segment operations
		/// <para>
		/// No aliases.
		/// </para>
		/// </para>
		/// </summary>
		public readonly Option<global::Miberia.AnsiSql.AST.SqlName> LogFileName;
		#endregion

		/// <summary>
		/// The name to use in string representations.
		/// </summary>
		public const string NodeName = "LogfileNologfileClause";

		/// <summary>
		/// Used only as the value of Serializer.Key below.
		/// </summary>
		private const long uniqueKey = 639276723778575519L;

		#region Factory

		/// <summary>
		/// Created lazily by the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// The factory object for instances of this class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraLogfileNologfileClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The Factory for this class.
		/// </summary>
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Generated code")]
		private class NodeFactory
			: Factory<OraLogfileNologfileClause, Builder>
		{
			#region Factory overrides

			/// <summary>
			/// Location-only error node with isError true; the keyword and both options keep their
			/// default values.
			/// </summary>
			protected override OraLogfileNologfileClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLogfileNologfileClause(ref location);
			}

			protected override OraLogfileNologfileClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLogfileNologfileClause(text);
			}

			public override OraLogfileNologfileClause.Builder CreateBuilder(OraLogfileNologfileClause node)
			{
				return new OraLogfileNologfileClause.Builder(node);
			}
			#endregion
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Only the keyword is validated; empty options are accepted as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLogfileNologfileClause(OraLogfileNologfileKeyword logfileNologfile, Option<SqlLabelNameColon> labelNameColon, Option<SqlName> logFileName)
			: this(MemberValidation(logfileNologfile) ? logfileNologfile : null, labelNameColon, logFileName, 0)
		{
			
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraLogfileNologfileKeyword logfileNologfile)
		{
			// A single check, because the two Option members cannot be null references.
			string parameterName = logfileNologfile == null ? "LogfileNologfile": null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "OraLogfileNologfileClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument selects this unvalidated overload; CreateObject in the
		/// serializer relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLogfileNologfileClause(OraLogfileNologfileKeyword logfileNologfile, Option<SqlLabelNameColon> labelNameColon, Option<SqlName> logFileName, int __filler)
			: base(0)
		{
			this.LogfileNologfile = logfileNologfile;
			this.LabelNameColon = labelNameColon;
			this.LogFileName = logFileName;
		}

		/// <summary>
		/// Validating constructor that also records a source location, passing isError false to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLogfileNologfileClause(OraLogfileNologfileKeyword logfileNologfile, Option<SqlLabelNameColon> labelNameColon, Option<SqlName> logFileName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(logfileNologfile) ? logfileNologfile : null, labelNameColon, logFileName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLogfileNologfileClause(ref LocationInfo locationInfo, OraLogfileNologfileKeyword logfileNologfile, Option<SqlLabelNameColon> labelNameColon, Option<SqlName> logFileName)
			: base(ref locationInfo, false)
		{
			this.LogfileNologfile = logfileNologfile;
			this.LabelNameColon = labelNameColon;
			this.LogFileName = logFileName;
		}

		[ExcludeFromCodeCoverage]
		protected OraLogfileNologfileClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLogfileNologfileClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLogfileNologfileClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLogfileNologfileClause(PlainAtom node)
			: base (node)
		{
		}
        #endregion

        #region AST method overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LogfileNologfileClause; } }

        [ExcludeFromCodeCoverage]
        protected override global::System.Int32 GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.LogfileNologfile);
				// Optional members fill the slot through Option.Fill rather than slot.Fill, so an
				// empty option is handled by the Option type.
				case 1: return this.LabelNameColon.Fill(ref slot);
				case 2: return this.LogFileName.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		#endregion

		#region Copy methods
		/// <summary>
		/// The Option parameters are nullable so that "not given" (null, which keeps the current
		/// member) differs from a supplied Option, which always replaces the member. The keyword
		/// follows a simpler rule: null keeps this node's keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Out parameter", MessageId = "expr")]
		public OraLogfileNologfileClause Copy(
			OraLogfileNologfileKeyword logfileNologfile = null,
			Option<global::Miberia.AnsiSql.AST.SqlLabelNameColon>? labelNameColon = null,
			Option<global::Miberia.AnsiSql.AST.SqlName>? logFileName = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var rewrittenNode = OraEmit.Instance.CreateLogfileNologfileClause(
				logfileNologfile == null ? this.LogfileNologfile : logfileNologfile,
				labelNameColon.HasValue ? labelNameColon.Value : this.LabelNameColon,
				logFileName.HasValue ? logFileName.Value : this.LogFileName);
			TrackCopy(rewrittenNode, trackerTokenSource);
			return rewrittenNode;
		}

		[ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the keyword and to each Option, and the node is rebuilt
			// from the results.
			return OraEmit.Instance.CreateLogfileNologfileClause(
				ctx.Apply(this.LogfileNologfile),
				ctx.Apply(this.LabelNameColon),
				ctx.Apply(this.LogFileName));
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: CompoundSerializer<OraLogfileNologfileClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here, keyword then the two options, must match the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(OraLogfileNologfileClause node, SerializerContext ctx)
			{
				ctx.Write(node.LogfileNologfile);
				node.LabelNameColon.Serialize(ctx);
				node.LogFileName.Serialize(ctx);
			}

			/// <summary>
			/// Built with the __filler constructor, so a deserialized null keyword is not rejected
			/// here.
			/// </summary>
			protected override OraLogfileNologfileClause CreateObject(SerializerContext ctx)
			{
				return new OraLogfileNologfileClause(
					(OraLogfileNologfileKeyword) ctx.Read(),
					Option<SqlLabelNameColon>.Read(ctx),
					Option<SqlName>.Read(ctx),
					0);
			}
		}
		#endregion

		#region Builder

		/// <summary>
		/// Builder for the class <see cref="OraLogfileNologfileClause"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Security", "CA2104", Justification = "Type IBuilder is not mutable")]
		[SuppressMessage("Microsoft.Design", "CA1034", Justification = "Generated code")]
		public new class Builder : CompoundBuilder<OraLogfileNologfileClause>
		{
			#region Members

			/// <summary>
			/// The keyword is a plain field, not a BaseBuilder.Member, so it has no nested-builder
			/// or slot accessors.
			/// </summary>
			private OraLogfileNologfileKeyword logfileNologfile;

			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlLabelNameColon> labelNameColon;

			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> logFileName;
			#endregion

			/// <summary>
			/// Create a new builder of <see cref="OraLogfileNologfileClause"/>,
			/// optionally initialized with the data of an existing instance. 
			/// </summary>
			/// <param name="origin">
			/// If not <c>null</c>, the created builder will be initialized with the data 
			/// of this argument.
			/// </param>
			public Builder(OraLogfileNologfileClause origin = null)
				: base(origin)
			{
				// Only options that hold a value are copied in; the builder slots of empty options
				// are left untouched.
				if (origin != null)
				{
					this.logfileNologfile = origin.LogfileNologfile;
					if (origin.LabelNameColon.HasValue)
					{
						this.labelNameColon.Value = origin.LabelNameColon.Value;
					}
					if (origin.LogFileName.HasValue)
					{
						this.logFileName.Value = origin.LogFileName.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.LogfileNologfileClause;
				}
			}

			#region AST properties
			/// <summary>
			/// Keyword <c>LogfileNologfile</c> type <see cref="OraLogfileNologfileKeyword"/>
			/// </summary>
			public OraLogfileNologfileKeyword LogfileNologfile
			{
				get { return this.logfileNologfile; }
				set
				{
					// Null is allowed only when there is an origin, because BuildImpl passes this
					// field to Origin.Copy, and Copy treats a null keyword as "keep the origin's
					// keyword".
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "LogfileNologfile value can't be null.");
					this.logfileNologfile = value;
					this.SetModified();
				}
			}

			/// <summary>
			/// Property <c>LabelNameColon</c> type <see cref="global::Miberia.AnsiSql.AST.SqlLabelNameColon"/>
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlLabelNameColon LabelNameColon
			{
				get { return this.labelNameColon.Value; }
				// Unlike the keyword setter, this accepts null, since the member is optional.
				set { this.labelNameColon.SetValue(value, this); }
			}

			public TBuilder GetLabelNameColonBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlLabelNameColon
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for the label slot; on build it takes precedence over
				// the stored Value.
				return GetBuilder(factory, ref this.labelNameColon);
			}

			public void SetLabelNameColonBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlLabelNameColon
			{
				this.labelNameColon.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlLabelNameColon> GetLabelNameColonSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, (OraLogfileNologfileClause.Builder builder) => ref builder.labelNameColon);
			}

			/// <summary>
			/// Property <c>LogFileName</c> type <see cref="global::Miberia.AnsiSql.AST.SqlName"/>
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlName LogFileName
			{
				get { return this.logFileName.Value; }
				// Accepts null as well, because the log file name is optional.
				set { this.logFileName.SetValue(value, this); }
			}

			public TBuilder GetLogFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.logFileName);
			}

			public void SetLogFileNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				this.logFileName.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetLogFileNameSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, (OraLogfileNologfileClause.Builder builder) => ref builder.logFileName);
			}
			#endregion

			#region IBuilder Overrides

			/// <summary>
			/// With an origin, each optional value is wrapped in Option.New and so always reaches
			/// Copy as a supplied value, which means both options are replaced by the builder's
			/// current contents rather than kept from the origin. In each member, a nested
			/// builder's result wins over the stored Value.
			/// </summary>
			protected override OraLogfileNologfileClause BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.logfileNologfile,
						Option.New(this.labelNameColon.Builder?.Build() ?? this.labelNameColon.Value),
						Option.New(this.logFileName.Builder?.Build() ?? this.logFileName.Value),
						base.CopyTrackerToken);
				}

				try
				{
					// Raw values are passed here, and the builder's Comments are not forwarded.
					return OraEmit.Instance.LogfileNologfileClause(
						this.logfileNologfile,
						this.labelNameColon.Builder?.Build() ?? this.labelNameColon.Value,
						this.logFileName.Builder?.Build() ?? this.logFileName.Value);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException, such as one for a missing keyword, is converted by
					// GetMissingMemberException into the builder's missing-member error.
					throw this.GetMissingMemberException(ex);
				}
			}
			#endregion
		}

		#endregion
	}
}
