/*
 * Parses the operator-type part of script operator definitions, plus quoted SQL queries, by
 * recursive descent over a token fragment. Each method allocates a cursor from its fragment and
 * records the starting root index, then tries its alternatives in a fixed order. Each sub-rule
 * runs on a child fragment between Save and either Rollback on failure or Sync and Commit on
 * success, and SyncParent passes the final position back to the caller. The first alternative that
 * succeeds wins, so order matters wherever two forms overlap. When nothing matches, a method
 * rewinds to its start index and returns null, or a default Choice.
 */
using System.Numerics;
#pragma warning disable 108
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Parser;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Ordered choice: a quoted query is tried before a plain string expression, and whichever
        /// succeeds is wrapped by CreateTptExpressionOrQuotedQuery; null comes back when neither
        /// matches.
        /// </summary>
        protected TdsTptExpressionOrQuotedQuery ExpressionOrQuotedQuery(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptQuotedQuery alt = null;
TdsTptQuotedQuery alt1 = null;
if (s.MλAlloc(out cursor)) {
	// Remembering the entry index lets a failed alternative be undone completely, so the next
	// alternative starts at the same token.
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	alt = QuotedQuery(i0);
	if (alt.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		alt1 = alt;
		goto L4;
	}
}
// Reached when the quoted-query attempt failed or no cursor could be allocated; rewinding here
// makes StringExpression read from the original position.
cursor.Reset(reset);
goto L5;
// Only the success path lands here, and SyncParent carries the advanced position out to the
// caller's fragment.
L4: ;cursor.SyncParent();
return CreateTptExpressionOrQuotedQuery(alt1);
L5: ;
TdsTptStringExpression alt2 = null;
TdsTptStringExpression alt3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i1 = cursor.CreateFragment();
	alt2 = StringExpression(i1);
	if (alt2.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		alt3 = alt2;
		goto L6;
	}
}
cursor.Reset(reset);
goto L7;
L6: ;cursor.SyncParent();
return CreateTptExpressionOrQuotedQuery(alt3);
L7: ;
return null;
}
/// <summary>
/// Matches the token sequence apostrophe, SQL statement, semicolon, apostrophe, with all four parts
/// required; any failing step falls through to the reset and returns null rather than a partial
/// node.
/// </summary>
protected TdsTptQuotedQuery QuotedQuery(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
Token f2 = null;
IScriptTopLevelElement core = null;
IScriptTopLevelElement core1 = null;
Token alt = null;
Token f3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	if (cursor.MoveNext()) {
		if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._APOSTROPHE, this)) {
			MλMatched(cursor.Value);
			f2 = cursor.Value;
			// SqlStat receives the cursor's underlying state by reference, so it advances this
			// same cursor directly instead of working through a child fragment with Save and
			// Commit; the next MoveNext therefore reads the token after the statement.
			core = SqlStat(ref cursor.c);
			if (!core.MλIsFail()) {
				core1 = core;
				if (cursor.MoveNext()) {
					if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._SEMICOLON, this)) {
						MλMatched(cursor.Value);
						alt = cursor.Value;
						if (cursor.MoveNext()) {
							if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._APOSTROPHE, this)) {
								MλMatched(cursor.Value);
								f3 = cursor.Value;
								goto L9;
							} else {
								MλFailed(cursor.Value);
							}
						}
					} else {
						MλFailed(cursor.Value);
					}
				}
			}
		} else {
			MλFailed(cursor.Value);
		}
	}
}
// Every failure inside the sequence arrives here, and rewinding to the entry index undoes tokens
// already consumed, including the opening apostrophe and the statement.
cursor.Reset(reset);
goto L10;
L9: ;cursor.SyncParent();
return CreateTptQuotedQuery(f2, core1, alt, f3);
L10: ;
return null;
}
/// <summary>
/// Both alternatives begin with the TYPE keyword, so when the standard form fails after consuming
/// TYPE, the reset rewinds and the generic form reads TYPE again; when neither matches, the result
/// is a default Choice.
/// </summary>
protected Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification> OperatorSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptStandardOperatorSpecification alt = null;
TdsTptStandardOperatorSpecification alt1 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	alt = StandardOperator(i0);
	if (alt.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		alt1 = alt;
		goto L11;
	}
}
cursor.Reset(reset);
goto L12;
L11: ;cursor.SyncParent();
// Returning the concrete node from a method declared to return Choice relies on an implicit
// conversion from each alternative type to the Choice.
return alt1;
L12: ;
TdsTptGenericOperatorSpecification alt2 = null;
TdsTptGenericOperatorSpecification alt3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i1 = cursor.CreateFragment();
	alt2 = GenericOperator(i1);
	if (alt2.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		alt3 = alt2;
		goto L13;
	}
}
cursor.Reset(reset);
goto L14;
L13: ;cursor.SyncParent();
return alt3;
L14: ;
return default(Choice<TdsTptStandardOperatorSpecification, TdsTptGenericOperatorSpecification>);
}
/// <summary>
/// Requires the TYPE keyword followed by one of the standard option forms; TYPE on its own does not
/// match.
/// </summary>
protected TdsTptStandardOperatorSpecification StandardOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
Token f2 = null;
TdsTptOperatorTypeOption core = null;
TdsTptOperatorTypeOption core1 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	if (cursor.MoveNext()) {
		if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._TYPE, this)) {
			MλMatched(cursor.Value);
			f2 = cursor.Value;
			// The Save point lets a failed option roll back only its own tokens; the rule as a
			// whole still fails and rewinds to its start, so TYPE is not left consumed.
			cursor.Save();
			Fragment<Token> i0 = cursor.CreateFragment();
			core = StandardOperatorOption(i0);
			if (core.MλIsFail()) {
				cursor.Rollback();
			} else {
				cursor.Sync();
				cursor.Commit();
				core1 = core;
				goto L15;
			}
		} else {
			MλFailed(cursor.Value);
		}
	}
}
cursor.Reset(reset);
goto L16;
L15: ;cursor.SyncParent();
TdsTptStandardOperatorSpecification alt = CreateTptStandardOperator(f2, core1);
return alt;
L16: ;
return null;
}
/// <summary>
/// TYPE, a generic operator type and an external name are all required in that order; if
/// ExternalName fails after the type matched, the rollback and the final reset discard the whole
/// attempt.
/// </summary>
protected TdsTptGenericOperatorSpecification GenericOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
Token f2 = null;
TdsTptOperatorTypeOption core = null;
TdsTptOperatorTypeOption core1 = null;
TdsTptExternalName core2 = null;
TdsTptExternalName core3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	if (cursor.MoveNext()) {
		if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._TYPE, this)) {
			MλMatched(cursor.Value);
			f2 = cursor.Value;
			cursor.Save();
			Fragment<Token> i0 = cursor.CreateFragment();
			core = GenericOperatorType(i0);
			if (core.MλIsFail()) {
				cursor.Rollback();
			} else {
				cursor.Sync();
				cursor.Commit();
				core1 = core;
				cursor.Save();
				Fragment<Token> i1 = cursor.CreateFragment();
				core2 = ExternalName(i1);
				if (core2.MλIsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();
					core3 = core2;
					goto L17;
				}
			}
		} else {
			MλFailed(cursor.Value);
		}
	}
}
cursor.Reset(reset);
goto L18;
L17: ;cursor.SyncParent();
TdsTptGenericOperatorSpecification alt = CreateTptGenericOperator(f2, core1, core3);
return alt;
L18: ;
return null;
}
/// <summary>
/// Tries five forms in order and returns the first match as the common option type: the
/// schema-bearing forms first, then OS command, DDL, Multiload INMOD and standalone update.
/// </summary>
protected TdsTptOperatorTypeOption StandardOperatorOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptOperatorTypeOption core = null;
TdsTptOperatorTypeOption core1 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	core = StandardOperatorWithSchema(i0);
	if (core.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core1 = core;
		goto L19;
	}
}
cursor.Reset(reset);
goto L20;
L19: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt = core1;
return alt;
L20: ;
TdsTptOsCommand core2 = null;
TdsTptOsCommand core3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i1 = cursor.CreateFragment();
	core2 = OsCommand(i1);
	if (core2.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core3 = core2;
		goto L21;
	}
}
cursor.Reset(reset);
goto L22;
L21: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt1 = core3;
return alt1;
L22: ;
TdsTptDdl core4 = null;
TdsTptDdl core5 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i2 = cursor.CreateFragment();
	core4 = DDL(i2);
	if (core4.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core5 = core4;
		goto L23;
	}
}
cursor.Reset(reset);
goto L24;
L23: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt2 = core5;
return alt2;
L24: ;
TdsTptMultiloadInmod core6 = null;
TdsTptMultiloadInmod core7 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i3 = cursor.CreateFragment();
	core6 = MultiloadInmod(i3);
	if (core6.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core7 = core6;
		goto L25;
	}
}
cursor.Reset(reset);
goto L26;
L25: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt3 = core7;
return alt3;
L26: ;
TdsTptUpdateStandalone core8 = null;
TdsTptUpdateStandalone core9 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i4 = cursor.CreateFragment();
	core8 = UpdateStandalone(i4);
	if (core8.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core9 = core8;
		goto L27;
	}
}
cursor.Reset(reset);
goto L28;
L27: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt4 = core9;
return alt4;
L28: ;
return null;
}
/// <summary>
/// Both the option and the schema specification must match; an option without a schema fails this
/// rule, and StandardOperatorOption then tries its next alternative from the same start.
/// </summary>
protected TdsTptOperatorTypeOption StandardOperatorWithSchema(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptOperatorTypeOption core = null;
TdsTptOperatorTypeOption core1 = null;
TdsTptSchemaSpecification core2 = null;
TdsTptSchemaSpecification core3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	core = StandardOperatorWithSchemaOptions(i0);
	if (core.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core1 = core;
		cursor.Save();
		Fragment<Token> i1 = cursor.CreateFragment();
		core2 = SchemaSpecification(i1);
		if (core2.MλIsFail()) {
			cursor.Rollback();
		} else {
			cursor.Sync();
			cursor.Commit();
			core3 = core2;
			goto L29;
		}
	}
}
cursor.Reset(reset);
goto L30;
L29: ;cursor.SyncParent();
// The option node and the schema node are combined into a single option value here.
TdsTptOperatorTypeOption alt = CreateTptStandardOperatorWithSchema(core1, core3);
return alt;
L30: ;
return null;
}
/// <summary>
/// Four alternatives in order: data connector, Fastload INMOD, FastExport OUTMOD and finally the
/// general standard operator type.
/// </summary>
protected TdsTptOperatorTypeOption StandardOperatorWithSchemaOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptDataConnector core = null;
TdsTptDataConnector core1 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	core = DataConnector(i0);
	if (core.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core1 = core;
		goto L31;
	}
}
cursor.Reset(reset);
goto L32;
L31: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt = core1;
return alt;
L32: ;
TdsTptFastloadInmod core2 = null;
TdsTptFastloadInmod core3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i1 = cursor.CreateFragment();
	core2 = FastloadInmod(i1);
	if (core2.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core3 = core2;
		goto L33;
	}
}
cursor.Reset(reset);
goto L34;
L33: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt1 = core3;
return alt1;
L34: ;
TdsTptFastExportOutmod core4 = null;
TdsTptFastExportOutmod core5 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i2 = cursor.CreateFragment();
	core4 = FastexportOutmod(i2);
	if (core4.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core5 = core4;
		goto L35;
	}
}
cursor.Reset(reset);
goto L36;
L35: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt2 = core5;
return alt2;
L36: ;
TdsTptStandardOperatorTypes core6 = null;
TdsTptStandardOperatorTypes core7 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i3 = cursor.CreateFragment();
	core6 = StandardOperatorType(i3);
	if (core6.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core7 = core6;
		goto L37;
	}
}
cursor.Reset(reset);
goto L38;
L37: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt3 = core7;
return alt3;
L38: ;
return null;
}
/// <summary>
/// Generic operator types are tried as filter input/output, then consumer/producer, then
/// standalone, and the first match is returned as the common option type.
/// </summary>
protected TdsTptOperatorTypeOption GenericOperatorType(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
int reset = 0;
TdsTptFilterInputOutput core = null;
TdsTptFilterInputOutput core1 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i0 = cursor.CreateFragment();
	core = FilterInputOutput(i0);
	if (core.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core1 = core;
		goto L39;
	}
}
cursor.Reset(reset);
goto L40;
L39: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt = core1;
return alt;
L40: ;
TdsTptProducerConsumerGenericOperator core2 = null;
TdsTptProducerConsumerGenericOperator core3 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i1 = cursor.CreateFragment();
	core2 = ConsumerProducer(i1);
	if (core2.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core3 = core2;
		goto L41;
	}
}
cursor.Reset(reset);
goto L42;
L41: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt1 = core3;
return alt1;
L42: ;
TdsTptStandalone core4 = null;
TdsTptStandalone core5 = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	cursor.Save();
	Fragment<Token> i2 = cursor.CreateFragment();
	core4 = Standalone(i2);
	if (core4.MλIsFail()) {
		cursor.Rollback();
	} else {
		cursor.Sync();
		cursor.Commit();
		core5 = core4;
		goto L43;
	}
}
cursor.Reset(reset);
goto L44;
L43: ;cursor.SyncParent();
TdsTptOperatorTypeOption alt2 = core5;
return alt2;
L44: ;
return null;
}
/// <summary>
/// Matches the DATACONNECTOR keyword followed by either CONSUMER or PRODUCER; def keeps whichever
/// role token matched.
/// </summary>
protected TdsTptDataConnector DataConnector(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
// Bit 0 of stackFrame marks that the PRODUCER alternative has already been tried for the current
// token.
uint stackFrame = 0;
int reset = 0;
Token f2 = null;
Token def = null;
if (s.MλAlloc(out cursor)) {
	reset = cursor.RootIndex;
	if (cursor.MoveNext()) {
		if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._DATACONNECTOR, this)) {
			MλMatched(cursor.Value);
			f2 = cursor.Value;
			if (cursor.MoveNext()) {
				// Both keyword tests look at the same token read by the preceding MoveNext; the
				// Save lets Rollback undo that move if neither keyword matches.
				cursor.Save();
				// The mask has every bit set except bit 0, so this only clears the tried flag
				// before the choice; for example, 0 stays 0 and 3 becomes 2.
				stackFrame &= 4294967294;
				if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._CONSUMER, this)) {
					MλMatched(cursor.Value);
					goto inI0;
				} else {
					MλFailed(cursor.Value);
					goto inI1;
				}
// This is the shared success target for both keywords; it jumps straight to building the node
// without committing the saved point.
inI0:
				def = cursor.Value;
				goto L45;
inI1:
				if ((stackFrame & 1) == 0) {
					stackFrame |= 1;
					if (!(cursor.Value is null) && cursor.Value.MλMatch(Tokens._PRODUCER, this)) {
						MλMatched(cursor.Value);
						goto inI0;
					} else {
						MλFailed(cursor.Value);
					}
				}
				cursor.Rollback();
			}
		} else {
			MλFailed(cursor.Value);
		}
	}
}
// Reached when the keyword, the role token or the allocation failed, and it rewinds to the entry
// index before returning null.
cursor.Reset(reset);
goto L47;
L45: ;cursor.SyncParent();
// f2 is the DATACONNECTOR token and def is the CONSUMER or PRODUCER token, and both are passed to
// the node factory.
TdsTptDataConnector alt = CreateTptDataConnector(f2, def);
return alt;
L47: ;
return null;
}
    }
}
