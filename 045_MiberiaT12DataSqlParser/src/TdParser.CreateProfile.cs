/*
 * Parses the PROFILE part of a CREATE statement whose CREATE token the caller has already matched
 * and passes in. The PROFILE keyword, then a name from Name, then options from AsProfileOptions
 * are read in order by one cursor over the fragment. The four pieces go to CreateCreateProfile.
 * Any failed step resets the cursor to the index taken at entry and the method returns default, so
 * the caller gets either a full node or nothing.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        protected TdCreateProfile CreateProfile(Token create, in Fragment<Token> s)
        {
            int luo__Rollback__Local = 0;
            Token i2_profile__LPAR_00153__Local = null;

            SqlName r2_Name_Local = null;
            SqlName r2_Name__Local = null;

            TdAsProfileOptions r3_AsProfileOptions_Local = null;
            TdAsProfileOptions r3_AsProfileOptions__Local = null;

            CursorForFragment<Token> stream;
            stream = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref stream))
            {
                goto MλNEXT_0_Local;
            }
            // Every failure path ends by resetting to this root index, which discards whatever
            // tokens this method has read.
            luo__Rollback__Local = stream.c.RootIndex;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PROFILE, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i2_profile__LPAR_00153__Local = stream.c.Value;
            // Each sub-rule call is wrapped the same way. Save comes first. On failure Rollback
            // runs before the reset; on success Sync and Commit run before the next step.
            stream.c.Save();
            Fragment<Token> MλZ3f_tI = stream.c.CreateFragment();
            r2_Name_Local = this.Name(ref MλZ3f_tI);
            if (MatcherOps.MλIsFail(r2_Name_Local))
            {
                stream.c.Rollback();
                goto MλNEXT_0_Local;
            }
            stream.c.Sync();

            stream.c.Commit();
            r2_Name__Local = r2_Name_Local;

            stream.c.Save();
            Fragment<Token> MλZ3f_tI2 = stream.c.CreateFragment();
            r3_AsProfileOptions_Local = this.AsProfileOptions(in MλZ3f_tI2);
            if (MatcherOps.MλIsFail(r3_AsProfileOptions_Local))
            {
                stream.c.Rollback();
                goto MλNEXT_0_Local;
            }
            stream.c.Sync();

            stream.c.Commit();
            r3_AsProfileOptions__Local = r3_AsProfileOptions_Local;

            goto MλNEXT_0_Local_1;
        MλNEXT_0_Local:;
            stream.c.Reset(luo__Rollback__Local);
            goto MλEPSILON_Local;

        MλNEXT_0_Local_1:;
            stream.c.SyncParent();
            // SyncParent is reached only on the success path, just before the node is built.
            return CreateCreateProfile(create, i2_profile__LPAR_00153__Local, r2_Name__Local, r3_AsProfileOptions__Local);

        MλEPSILON_Local:;
            return default;

        }
    }
}
