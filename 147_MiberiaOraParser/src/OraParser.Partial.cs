/*
 * Parses a column-transforms clause and a few shared small rules from a token stream. Each rule
 * allocates a cursor from its input fragment and records its root index as a marker. Sub-rules get
 * a child fragment from that cursor: on success the cursor is synced and committed, and on failure
 * it is rolled back and reset to the marker, so the next alternative starts at the same token.
 * Single tokens are consumed with MoveNext and checked with MλMatch, and every hit or miss is
 * reported through MλMatched or MλFailed. ColumnTransformsClause runs LoaderTransform once per
 * list element, and LoaderTransform picks its option kind through LoaderTransformOption.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {

        /// <summary>
        /// Ordered choice: a literal is tried before a qualified name, so input that could parse as
        /// both becomes a literal. Returns null when neither alternative matches.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr LiteralOrName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            { /* LiteralExpression */
                // Each alternative gets its own cursor, so a failed attempt leaves no consumed
                // tokens behind for the next one.
                var c=s.MλAlloc();
                // The marker is the position every failure path resets to, undoing any MoveNext
                // calls made in this alternative.
                int marker= c.RootIndex;
                { /* LiteralExpression */
                    c.Save();
                    // Save before the sub-rule pairs with Rollback on failure or with Commit on
                    // success; every path past this point takes exactly one of them.
                    var val1 = this.LiteralExpression(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var val0=val1;
                    // A successful LiteralExpression result is accepted only if it is actually a
                    // SqlLiteralExpr; any other expression type falls through to the name
                    // alternative. This happens after Commit, so the marker reset at l1 is what
                    // undoes the consumed tokens.
                    if ((val0 as Miberia.AnsiSql.AST.SqlLiteralExpr) == null)
                    { goto l1; }
                    var retval=(Miberia.AnsiSql.AST.SqlLiteralExpr)val0;
                    ;
                    { c.SyncParent(); return retval; }
                }
               // The labels l1 and l2 are scoped to this block, which is why the next alternative
               // can reuse the same names.
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            { /* QualifiedNameExpr */
                var c=s.MλAlloc();
                int marker= c.RootIndex;
                { /* QualifiedNameExpr */
                    c.Save();
                    // Unlike the literal branch, any non-failing result from QualifiedNameExpr is
                    // returned without a type check.
                    var val1 = this.QualifiedNameExpr(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            // Reached only when both alternatives failed, each having already reset its cursor.
            return null;
        }

        #region Common




           /// <summary>
           /// Matches a name or literal followed by a COLON token and builds the node from both
           /// parts. Returns null and restores the position on any mismatch.
           /// </summary>
           protected virtual  Miberia.Ora.Sql.Ast.OraNameColon NameColon(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
            { 
                { /* NameOrLiteralExpr COLON  */
                    var c= s.MλAlloc();
                    int marker= c.RootIndex;
                    {
                        c.Save();
                        // The choice is returned as one value; which of its two slots is filled
                        // tells whether a name or a literal was found.
                        var val1 = this.NameOrLiteralExpr(c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                        { c.Rollback(); goto l1; }
                        else { c.Sync(); c.Commit(); }
                        var val0=val1;
                        // Rejects a choice that passes the fail test but has neither slot filled,
                        // such as the default value NameOrLiteralExpr returns when nothing
                        // matched.
                        if (val0.Value1 ==null && val0.Value2 ==null)
                        { goto l1; }
                        var val2=val0;
                        // Running out of tokens after the name counts as a mismatch, and the reset
                        // at l1 gives back the name's tokens too.
                        if (!c.MoveNext())
                        { goto l1; }
                        // A null current token makes the null-conditional yield null, which the ??
                        // false turns into a failed match.
                        if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON,this)??false)
                        { this.MλFailed(c.Value); goto l1; }
                        this.MλMatched(c.Value);
                        var val3=c.Value;
                        // The colon token itself, not just the name, is passed on so the node can
                        // keep it.
                        var retval=CreateNameColon(val2, val3);
                        { c.SyncParent(); return retval; }
                    }
                   l1: { c.Reset(marker); goto l2; }

                    l2:;
                }
                return null;
            }






        /// <summary>
        /// Same shape as LiteralOrName but with the order reversed: a plain Name is tried first and
        /// a literal second. The result is wrapped in a two-slot Choice rather than a common base
        /// type. Returns default when both fail.
        /// </summary>
        protected Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> NameOrLiteralExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
            {
                { /* Name */
                    var c=s.MλAlloc();
                    int marker= c.RootIndex;
                    { /* Name */
                        c.Save();
                        // The Name result is returned as the Choice, which fills only its name
                        // slot.
                        var val1 = this.Name(c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                        { c.Rollback(); goto l1; }
                        else { c.Sync(); c.Commit(); }
                        var retval=val1;
                        ;
                        { c.SyncParent(); return  retval;   }
                    }
                   l1: { c.Reset(marker); goto l2; }

                    l2:;
                }
                 { /* LiteralExpression */
                     var c=s.MλAlloc();
                     int marker= c.RootIndex;
                    { /* LiteralExpression */
                        c.Save();
                        var val1 = this.LiteralExpression(c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                         { c.Rollback(); goto l1; }
                        else { c.Sync(); c.Commit(); }
                         var val0=val1;
                        // As in LiteralOrName, a literal parse is kept only if its runtime type is
                        // SqlLiteralExpr.
                        if ((val0 as Miberia.AnsiSql.AST.SqlLiteralExpr) ==null)
                        {   goto l1; }
                        var retval=(Miberia.AnsiSql.AST.SqlLiteralExpr)val0;
                        ;
                        {  c.SyncParent();  return retval;}
                    }
                   l1: { c.Reset(marker); goto l2; }

                    l2:;
                }
                // Callers must check the returned Choice's slots, as NameColon does, since this
                // value signals failure.
                return default;
            }

               /// <summary>
               /// Matches COLUMN, TRANSFORMS and an opening parenthesis, then a comma-separated
               /// list of one or more loader transforms and a closing parenthesis. Returns null and
               /// restores the position if any part is missing.
               /// </summary>
               protected virtual  Miberia.Ora.Sql.Ast.OraColumnTransformsClause ColumnTransformsClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
           { 
               {
                   var c= s.MλAlloc();
                   int marker= c.RootIndex;
                   { 
                       {
                           // Keyword tokens are consumed in a fixed order: COLUMN, TRANSFORMS,
                           // then LPAR. A miss at any of them jumps straight to the reset at l0,
                           // because no Save is pending yet.
                           if (!c.MoveNext())
                           { goto l0; }
                           if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMN,this)??false)
                           { this.MλFailed(c.Value); goto l0; }
                           this.MλMatched(c.Value);
                           var val1=c.Value;
                           {
                               if (!c.MoveNext())
                               { goto l0; }
                               if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRANSFORMS,this)??false)
                               { this.MλFailed(c.Value); goto l0; }
                               this.MλMatched(c.Value);
                               var val2=c.Value;
                               {
                                   if (!c.MoveNext())
                                   { goto l0; }
                                   if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR,this)??false)
                                   { this.MλFailed(c.Value); goto l0; }
                                   this.MλMatched(c.Value);
                                   var val3=c.Value;
                                   {/*Seq*/
                                       // This Save is the only one still open when the list parser
                                       // fails, so that path goes through l1, which rolls it back
                                       // before the reset at l0.
                                       c.Save();/*Seq*/
                                       System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraLoaderTransform> val5=null;
                                       System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> val6=null;
                                       var frag4=c.CreateFragment();
                                       // Seq calls LoaderTransform for each element with COMMA as
                                       // separator, requiring at least 1 element and allowing up
                                       // to int.MaxValue. It fills val5 with the parsed transforms
                                       // and val6 with the separator tokens; for three transforms,
                                       // val6 would hold two commas.
                                       var val4 = base.Seq<Miberia.Ora.Sql.Ast.OraLoaderTransform,Miberia.Ora.Parser.OraParser>(this, ref frag4, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.Ora.Sql.Ast.OraLoaderTransform,Miberia.Ora.Parser.OraParser>((p, s2) => p.LoaderTransform(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref val5, ref val6, false, 1, int.MaxValue);
                                       // A failed list leaves val5 and val6 unused, and the clause
                                       // as a whole fails.
                                       if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(val4))
                                       {
                                           goto l1;
                                       }
                                       // After Commit, the list's tokens belong to this cursor. A
                                       // later RPAR miss therefore goes to l0, where Reset alone
                                       // gives them back.
                                       c.Sync(); c.Commit();
                                       ;
                                       {
                                           if (!c.MoveNext())
                                           { goto l0; }
                                           if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR,this)??false)
                                           { this.MλFailed(c.Value); goto l0; }
                                           this.MλMatched(c.Value);
                                           var val7=c.Value;
                                           // The node receives every consumed token plus both
                                           // lists, so the keywords, parentheses and separators
                                           // are all kept.
                                           var retval=CreateColumnTransformsClause(val1, val2, val3, val5, val6, val7);
                                           { c.SyncParent(); return retval; }
                                       }
                                   }
                               }
                           }
                       }
                   }
                   l0: { c.Reset(marker); goto l3; }
                   // Falls through into l0, so the Seq failure path performs Rollback and then
                   // Reset, in that order.
                   l1: c.Rollback();
                   goto l0;
                   l3:;
               }
               return null;
           }

           //    $$COLUMN_TRANSFORMS_CLAUSE: "COLUMN" "TRANSFORMS" "(" @LoaderTransform+ Seq("," LoaderTransform)+ ")";
        protected virtual  Miberia.Ora.Sql.Ast.OraLoaderTransform LoaderTransform(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
         {

                         { /* Name FROM LoaderTransformOption COMMA */
                             // Parses one transform as a name, FROM and an option, and requires
                             // that a COMMA or RPAR follows. If the direct parse fails, it retries
                             // on the original fragment through TryRecover with
                             // ColumnFieldDefinitionRecovery.
                             var c= s.MλAlloc();
                             int marker= c.RootIndex;
                             // Declared outside the inner block because GetRelativeItem fills it
                             // by reference.
                             Zenletia.Parsers.Coco.Token val7=null;

                             {
                                 c.Save();
                                 // The column name comes first; its failure goes to l0, which
                                 // resets without trying any other form.
                                 var val1 = this.Name(c.CreateFragment());
                                 if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1)))
                                 { c.Rollback(); goto l0; }
                                 else { c.Sync(); c.Commit(); }
                                 var val2=val1;
                                 if (!c.MoveNext())
                                 { goto l0; }
                                 // The FROM token is kept and handed to CreateLoaderTransform
                                 // together with the name and option.
                                 if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_,this)??false)
                                 { this.MλFailed(c.Value); goto l0; }
                                 this.MλMatched(c.Value);
                                 var val3=c.Value;
                                 {
                                     c.Save();
                                     // The option kind is chosen by LoaderTransformOption, which
                                     // tries five rule types in a fixed order.
                                     var val4 = this.LoaderTransformOption(c.CreateFragment());
                                     if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val4))
                                     { c.Rollback(); goto l0; }
                                     else { c.Sync(); c.Commit(); }
                                     var val5=val4;
                                     bool val6;
                                     // Fetches the token at relative offset 1 from the cursor into
                                     // val7. A false result, for example when no token exists
                                     // there, fails the transform.
                                     val6=Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref c, 1, ref val7);
                                     if (!(val6))
                                     { goto l0; }
                                     // The following token must be a comma, meaning another list
                                     // element, or a closing parenthesis, meaning the end of the
                                     // list. Anything else fails the direct parse.
                                     if (!val7?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA,this)??false)
                                     {
                                         // The miss on COMMA is reported as failed even when the
                                         // same token then matches RPAR.
                                         this.MλFailed(val7);
                                         /* RPAR */
                                         if (!val7?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR,this)??false)
                                         { this.MλFailed(val7); goto l0; }
                                     }
                                     this.MλMatched(val7);
                                     // Only the name, FROM and option go into the node; the
                                     // trailing comma or parenthesis is checked but not stored.
                                     var retval=CreateLoaderTransform(val2, val3, val5);
                                     { c.SyncParent(); return retval; }
                                 }
                             }
                             // Every direct-parse failure lands here and resets the cursor before
                             // recovery is attempted.
                             l0:  { c.Reset(marker); }
                         }

                                 {
                                     // Recovery works on the original fragment s, not the reset
                                     // cursor, and builds its node through
                                     // OraLoaderTransform.Factory.
                                     var val8 = base.TryRecover(s, ColumnFieldDefinitionRecovery, Miberia.Ora.Sql.Ast.OraLoaderTransform.Factory);
                                     if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val8))
                                     {
                                         var ret = val8;
                                         return ret;
                                     }
                                 }
                   
                 // Both the direct parse and recovery failed.
                 return null;
         }

         /// <summary>
         /// Ordered choice among the five option kinds: NULL, CONSTANT, concatenation, LOBFILE and
         /// STARTOF definitions. The first that succeeds wins, so a later kind is reached only
         /// after every earlier one failed and reset its cursor.
         /// </summary>
         protected virtual  Miberia.Ora.Sql.Ast.OraLoaderTransformOption LoaderTransformOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        { 
            { /* TransformNull */
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                { /* TransformNull */
                    c.Save();
                    var val1 = this.TransformNull(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            { /* ConstantDefinition */
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                { /* ConstantDefinition */
                    c.Save();
                    var val1 = this.ConstantDefinition(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            { /* ConcatDefinition */
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                { /* ConcatDefinition */
                    c.Save();
                    var val1 = this.ConcatDefinition(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            { /* LobfileDefinition */
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                { /* LobfileDefinition */
                    c.Save();
                    var val1 = this.LobfileDefinition(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            { /* StartofDefinition */
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                { /* StartofDefinition */
                    c.Save();
                    var val1 = this.StartofDefinition(c.CreateFragment());
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val1))
                    { c.Rollback(); goto l1; }
                    else { c.Sync(); c.Commit(); }
                    var retval=val1;
                    ;
                    { c.SyncParent(); return retval; }
                }
               l1: { c.Reset(marker); goto l2; }

                l2:;
            }
            // None of the five option kinds matched.
            return null;
        }

          /// <summary>
          /// Matches a single NULL token and wraps it in a node.
          /// </summary>
          protected virtual  Miberia.Ora.Sql.Ast.OraLoaderTransformNull TransformNull(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
         { 
             {/* NULL */
                 var c= s.MλAlloc();
                 int marker= c.RootIndex;
                 { 
                     {
                         if (!c.MoveNext())
                         { goto l0; }
                         // On a match the node is built right away in the else branch. On a miss
                         // control leaves through l0 with the cursor reset.
                         if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULL,this)??false)
                         { this.MλFailed(c.Value); goto l0; }
                         else{ this.MλMatched(c.Value);  
                             var val1=c.Value;
                             var retval=CreateTransformNull(val1);
                             { c.SyncParent(); return retval; }
                     }

                     }
                 }
                 l0: { c.Reset(marker); goto l1; }

                 l1:;
             }
             return null;
         }

         /// <summary>
         /// Matches CONSTANT, then a name, then an optional COLON. The colon's absence does not
         /// fail the rule.
         /// </summary>
         protected virtual  Miberia.Ora.Sql.Ast.OraConstantDefinition ConstantDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        { 
            {
                var c= s.MλAlloc();
                int marker= c.RootIndex;
                {
                    {
                        if (!c.MoveNext())
                        { goto l0; }
                        // Uses this parser's own Tokens._CONSTANT, not the shared AnsiSql token
                        // set used for COLON.
                        if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CONSTANT,this)??false)
                        { this.MλFailed(c.Value); goto l0; }
                        this.MλMatched(c.Value);
                        var val1=c.Value;
                        {
                            c.Save();
                            // A missing name after CONSTANT fails the whole rule, undoing the
                            // CONSTANT token at l0.
                            var val2 = this.Name(c.CreateFragment());
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(val2))
                            { c.Rollback(); goto l0; }
                            else { c.Sync(); c.Commit(); }
                            var val3=val2;
                            Zenletia.Parsers.Coco.Token val4=null;
                            {
                                // This Save lets a mismatched token after the name be given back
                                // with Restore, so only a real colon is consumed.
                                c.Save();
                                if (c.MoveNext())
                                {
                                    // At end of input MoveNext is false, and val4 stays null
                                    // without any match attempt.
                                    if (!c.Value?.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON,this)??false)
                                    { this.MλFailed(c.Value); c.Restore(); }
                                    else
                                    {
                                        this.MλMatched(c.Value);
                                        val4=c.Value;
                                    }
                                }
                                // val5 is the colon token, or null when the colon was absent or
                                // another token followed.
                                var val5=val4;
                                // CreateConstantDefinition must accept a null third argument,
                                // since that is how an absent colon is passed.
                                var retval=CreateConstantDefinition(val1, val3, val5);
                                { c.SyncParent(); return retval; }
                            }
                        }
                    }
                }
                l0: { c.Reset(marker); goto l4; }

                l4:;
            }
            // Reached only after CONSTANT or the name failed to match.
            return null;
        }


        #endregion

    }
}
