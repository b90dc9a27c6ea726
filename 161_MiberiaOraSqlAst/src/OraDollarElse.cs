/*
 * An immutable syntax-tree node holding one keyword and a sequence of SQL statements. Copy,
 * Replace and the Builder all make new nodes through OraEmit.Instance. Internal constructors
 * reject null members, while the protected constructors assign fields without checks. The lazily
 * created NodeFactory makes error nodes and Builders. The Serializer writes and reads the two
 * children in a fixed order. The Builder edits only the statement list and either copies its
 * origin with that list or asks OraEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
		public class OraDollarElse : SqlCompound
		{
			public readonly OraKeyword DollarElse;
			public readonly Sequence<ISqlStatement> Statements;

			public const string NodeName = "DollarElse";

			/// <summary>
			/// Set by the static constructor from OraLanguageServices.InitToken. Every instance
			/// constructor reads it into a discard, so OraLanguageServices has been reached before
			/// any node of this type is built.
			/// </summary>
			private static readonly Zenletia.Common.Nil InitToken;
			/// <summary>
			/// Stays null until the Factory property is first read; after that the same NodeFactory
			/// is returned.
			/// </summary>
			private static OraDollarElse.NodeFactory factory;
			/// <summary>
			/// Returned as Serializer.Key; the three node types in these files each use a different
			/// value.
			/// </summary>
			private const long uniqueKey = 639276723778431438L;

			/// <summary>
			/// MemberValidation either returns true or throws, so the ": null" branch is never
			/// taken. The check runs before the unchecked filler constructor assigns the fields.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraDollarElse(OraKeyword dollarElse, Sequence<ISqlStatement> statements)
			: this(MemberValidation(dollarElse, statements) ? dollarElse : null, statements, 0)
			{
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private static bool MemberValidation(OraKeyword dollarElse, Sequence<ISqlStatement> statements)
			{
				string message = dollarElse == null ? "DollarElse" : (statements == null ? "Statements" : null);
				if (message != null)
					throw new ArgumentNullException(message, "OraDollarElse must not contain null members.");
				return true;
			}

			/// <summary>
			/// The unused int only gives this overload its own signature. Nothing is validated
			/// here, which lets the Serializer rebuild a node from whatever it reads.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraDollarElse(OraKeyword dollarElse, Sequence<ISqlStatement> statements, int __filler)
			: base(0)
			{
				_ = InitToken;
				this.DollarElse = dollarElse;
				this.Statements = statements;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			internal OraDollarElse(OraKeyword dollarElse, Sequence<ISqlStatement> statements, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dollarElse, statements) ? dollarElse : null, statements)
			{
			}

			/// <summary>
			/// Same as the filler constructor, but it passes the source location to the base with
			/// isError false.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraDollarElse(ref LocationInfo locationInfo, OraKeyword dollarElse, Sequence<ISqlStatement> statements)
			: base(ref locationInfo, false)
			{
				_ = InitToken;
				this.DollarElse = dollarElse;
				this.Statements = statements;
			}

			/// <summary>
			/// The constructors from here down are for error or raw-text nodes; they leave
			/// DollarElse and Statements null.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraDollarElse(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
			{
				_ = InitToken;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraDollarElse(Sequence<PlainAtom> text)
			: base(text)
			{
				_ = InitToken;
			}

			/// <summary>
			/// NodeFactory.CreateErrorNode(ref location) uses this overload; it marks the node as
			/// an error through the base's isError flag.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected internal OraDollarElse(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
			{
				_ = InitToken;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected OraDollarElse(PlainAtom node)
			: base(node)
			{
				_ = InitToken;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int AstType
			{
				get
				{
					return OraConstants.DollarElse;
				}
			}

			/// <summary>
			/// Slot 0 is the keyword cast to Atom, and slot 1 lets the statement sequence fill the
			/// slot itself. Any other index throws, so SlotCount must stay 2.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				if (index == 0)
					return slot.Fill((Atom)this.DollarElse);
				if (index == 1)
					return this.Statements.Fill(ref slot);
				throw new ArgumentException("Index out of bounds");
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override int SlotCount
			{
				get
				{
					return 2;
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public static Factory<OraDollarElse, OraDollarElse.Builder> Factory
			{
				get
				{
					return (Factory<OraDollarElse, OraDollarElse.Builder>)OraDollarElse.factory ?? (OraDollarElse.factory = new OraDollarElse.NodeFactory());
				}
			}

			/// <summary>
			/// A null statements argument keeps the current sequence, and the keyword is always
			/// kept. For example, Copy() gives a node with the same two children, and Copy(s) keeps
			/// DollarElse but uses s. TrackCopy links the new node to this one through the token
			/// source.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public OraDollarElse Copy(Sequence<ISqlStatement> statements = null, ICopyTrackerTokenSource trackerTokenSource = null)
			{
				OraDollarElse oraDollarElse = OraEmit.Instance.CreateDollarElse(this.DollarElse, statements ?? this.Statements);
            this.TrackCopy(oraDollarElse, trackerTokenSource);
				return oraDollarElse;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				return OraEmit.Instance.CreateDollarElse(ctx.Apply<OraKeyword>(this.DollarElse), ctx.Apply<ISqlStatement>(this.Statements));
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override LanguageServices Services
			{
				get
				{
					return OraLanguageServices.Instance;
				}
			}

			static OraDollarElse()
			{
				InitToken = OraLanguageServices.InitToken;
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraDollarElse, OraDollarElse.Builder>
			{
				protected override OraDollarElse CreateErrorNode(ref LocationInfo location)
				{
					return new OraDollarElse(ref location);
				}

				protected override OraDollarElse CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraDollarElse(text);
				}

				public override OraDollarElse.Builder CreateBuilder(OraDollarElse node)
				{
					return new OraDollarElse.Builder(node);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
			internal class Serializer : Compound.CompoundSerializer<OraDollarElse>
			{
				public override long Key
				{
					get
					{
						return OraDollarElse.uniqueKey;
					}
				}

				/// <summary>
				/// Writes the keyword before the statements; CreateObject reads them back in that
				/// same order, so the two methods must change together.
				/// </summary>
				protected override void WriteChildren(OraDollarElse node, SerializerContext ctx)
				{
					ctx.Write<OraKeyword>(node.DollarElse);
					SequenceExt.Serialize<ISqlStatement>(node.Statements, ctx);
				}

				protected override OraDollarElse CreateObject(SerializerContext ctx)
				{
					// Uses the filler constructor, so deserialized members are not checked for
					// null.
					return new OraDollarElse((OraKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), 0);
				}
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraDollarElse>
			{
				/// <summary>
				/// statements holds a finished sequence; statementsBuilder is an editable view
				/// created only on demand.
				/// </summary>
				private Sequence<ISqlStatement> statements;
				private SequenceBuilder<ISqlStatement> statementsBuilder;

				public Builder(OraDollarElse origin = null)
				: base(origin)
				{
					if (origin == null)
						return;
					this.statements = origin.Statements;
				}

				public override int TypeId
				{
					get
					{
						return OraConstants.DollarElse;
					}
				}

				public SequenceBuilder<ISqlStatement> StatementsBuilder
				{
					get
					{
						// The first read creates the builder from the current statements; later
						// reads return that same builder until Statements is set again.
						return this.statementsBuilder ?? (this.statementsBuilder = this.CreateSequenceBuilder<ISqlStatement>(this.statements));
					}
				}

				public Sequence<ISqlStatement> Statements
				{
					get
					{
						return this.statements;
					}
					set
					{
						this.statements = value;
						this.SetModified();
						// Dropping the builder makes the newly assigned sequence win in BuildImpl;
						// otherwise edits held in the old builder would be built instead.
						this.statementsBuilder = (SequenceBuilder<ISqlStatement>)null;
					}
				}

				protected override OraDollarElse BuildImpl()
				{
					// A started statements builder takes priority over the statements field. With
					// an Origin, a null result reaches Copy, which then keeps the origin's
					// statements.
					if ((object)this.Origin != null)
						return this.Origin.Copy(this.statementsBuilder?.Build() ?? this.statements, this.CopyTrackerToken);
					try
					{
						// Without an Origin, only the statements and the collected comments are
						// passed to OraEmit.
						return OraEmit.Instance.DollarElse(this.statementsBuilder?.Build() ?? this.statements, this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						// Turns a null-argument failure from OraEmit into the builder's
						// missing-member exception.
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		
}
