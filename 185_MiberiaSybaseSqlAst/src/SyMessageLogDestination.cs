/*
 * Represents a log message destination as an immutable syntax node with an optional log type
 * keyword and a required Log keyword; as an ISyMessageDestinationType it can serve as the
 * destination type of SyMessageDestination. The internal constructors check that Log is not null,
 * while serialization rebuilds through an unchecked constructor. The Builder tracks only the log
 * type, and Copy, which the builder's origin path uses, always keeps the existing Log keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class SyMessageLogDestination : SyCompound, ISyMessageDestinationType
	{
		#region AST members

		/// <summary>
		/// Option marks an absent log type; slot 0 and serialization leave the empty case to it.
		/// </summary>
		public readonly Option<SyMessageLogTypeKeyword> LogType;
		public readonly SqlKeyword Log;

		public const string NodeName = "MessageLogDestination";

		#endregion

		#region Constructors
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword log)
		{
			// Only Log is required, so it is the one member that can be reported as missing.
			const string ModuleName = "SyMessageLogDestination";
			if((log == null ? "Log" : null) is string missingMember)
				throw new ArgumentNullException(missingMember, $"{ModuleName} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Validation is attached to the logType argument, so it runs before the filler constructor
		/// stores anything; it throws or returns true, so default is never substituted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SyMessageLogDestination(Option<SyMessageLogTypeKeyword> logType, SqlKeyword log) : this(MemberValidation(log) ? logType : default, log, 0) { }

		[ExcludeFromCodeCoverage]
		internal SyMessageLogDestination(Option<SyMessageLogTypeKeyword> logType, SqlKeyword log, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(log) ? logType : default, log) { }

		/// <summary>
		/// Stores members unchecked; the serializer calls this overload with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyMessageLogDestination(Option<SyMessageLogTypeKeyword> logType, SqlKeyword log, int __filler):
			base(0)
		{
			this.LogType = logType;
			this.Log = log;
		}

		[ExcludeFromCodeCoverage]
		protected SyMessageLogDestination(ref LocationInfo locationInfo, Option<SyMessageLogTypeKeyword> logType, SqlKeyword log):
			base(ref locationInfo, false)
		{
			this.LogType = logType;
			this.Log = log;
		}

		[ExcludeFromCodeCoverage]
		protected SyMessageLogDestination(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SyMessageLogDestination(Sequence<PlainAtom> text):
			base(text)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory: passes true as the error flag and leaves
		/// LogType and Log at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SyMessageLogDestination(ref LocationInfo locationInfo):
			base(ref locationInfo, true)
		{}

		[ExcludeFromCodeCoverage]
		protected SyMessageLogDestination(PlainAtom node):
			base(node)
		{
		}

		#endregion

		#region Ast node members

		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.MessageLogDestination;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Order 0 LogType, 1 Log matches the serializer and Replace; SlotCount must stay 2.
			switch(index)
			{
			case 0:
				return LogType.Fill(ref slot);
			case 1:
				return slot.Fill(Log);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		public static new Factory<SyMessageLogDestination, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyMessageLogDestination, Builder>
		{
			protected override SyMessageLogDestination CreateErrorNode(ref LocationInfo location) 
				=> new SyMessageLogDestination(ref location);
			
			protected override SyMessageLogDestination CreateErrorNode(Sequence<PlainAtom> text) 
				=> new SyMessageLogDestination(text);
			
			public override Builder CreateBuilder(SyMessageLogDestination node) 
				=> new Builder(node);
		}

		#endregion

		#region Serilization

		/// <summary>
		/// SyMessageLogDestination AST node serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<SyMessageLogDestination>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SyMessageLogDestination node, SerializerContext ctx)
			{
				// LogType is written first and read first in CreateObject; changing one order
				// without the other misreads the stream.
				node.LogType.Serialize(ctx);
				ctx.Write(node.Log);
			}
			protected override SyMessageLogDestination CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so a deserialized node skips
				// MemberValidation.
				return new SyMessageLogDestination(Option<SyMessageLogTypeKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723919722185L;

		#endregion

		#region Builder

		/// <summary>
		/// SyMessageLogDestination AST node builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyMessageLogDestination>
		{
			#region Constructors

			/// <summary>
			/// Copies the log type only when the origin has one; otherwise the field keeps its
			/// default.
			/// </summary>
			public Builder(SyMessageLogDestination origin = null):
				base(origin)
			{
				if(origin != null)
				{
					if (origin.LogType.HasValue)
					{
						this.logType = origin.LogType.Value;
					}
				}
			}

			#endregion

			#region Properties

			public override int TypeId => SyConstants.MessageLogDestination;

			/// <summary>
			/// Backed by a plain field rather than a Member wrapper, so no child builder exists and
			/// the setter calls SetModified itself to flag the change.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public SyMessageLogTypeKeyword LogType
			{
				get => this.logType;
				set
				{
					this.logType = value;
					SetModified();
				}
			}

			#endregion  

			#region Implementation
			
			/// <summary>
			/// With an origin, Copy keeps the origin's Log and tracks the copy; without one, SyEmit
			/// receives only the log type and Comments.
			/// </summary>
			protected override SyMessageLogDestination BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(
						this.logType
						, CopyTrackerToken
					);
				}

				try 
				{ 
					return SyEmit.Instance.MessageLogDestination(
						logType
						, Comments
					);
				} 
				catch (ArgumentNullException e) 
				{ 
					throw GetMissingMemberException(e);
				}
			}
			#endregion
			#region members reserved
			
			private SyMessageLogTypeKeyword logType = default(SyMessageLogTypeKeyword);
			#endregion
		}

		#endregion
		
		#region Copy/Update methods

		/// <summary>
		/// A null logType keeps the current LogType and any supplied value replaces it; Log is
		/// always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SyMessageLogDestination Copy(Option<SyMessageLogTypeKeyword>? logType = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) 
		{
			SyMessageLogDestination result = SyEmit.Instance.CreateMessageLogDestination(
				logType != null ? logType.Value : LogType,
				Log
			);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Both children pass through the replacer context, including Log, which Copy never
		/// changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateMessageLogDestination(
				ctx.Apply(LogType)
				, ctx.Apply(Log)
			);
		}
		#endregion
	}
}
