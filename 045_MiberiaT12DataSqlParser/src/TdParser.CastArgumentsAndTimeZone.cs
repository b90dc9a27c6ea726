/*
 * Parses cast arguments, an ambiguous DATE or TIME argument list, and time-zone clauses from token
 * fragments into AST nodes. Each method allocates a cursor over its fragment and tries its grammar
 * alternatives in order, resetting to the start index between them. On success it builds a node
 * through a Create factory, or returns a sub-result unchanged; on failure it returns null.
 * CastArgument calls CastArgumentValue, which tries CastArgumentByType and then
 * CastArgumentByDataAttribute; both of those read attributes through CastArgumentDataAttribute and
 * may call each other. The time-zone parsers wrap WithWithoutTimeZone and AtTimeZoneValue.
 */
namespace Miberia.T12Data.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

public partial class TdParser : SqlParser
{

    // <ambiguous_cast_or_function_argument_list> ::= '(' ( DATE | TIME ) ')'
    protected virtual SqlArgumentList AmbiguousCastOrFunctionArgumentList(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;

        // Bit 0 records that the TIME alternative has already been tried, so a failure after TIME
        // ends the parse instead of retrying.
        uint flags = 0;

        int index;

        Token lpar1 = null;
        // Holds whichever keyword matched, DATE or TIME, because both paths reach _0 and store
        // c.Value here.
        Token date = null;
        Token rpar2 = null;

        if (s.Alloc(out c))
        {

            // Start position of this attempt; _fail resets the cursor to it before returning null.
            index = c.RootIndex;

            // '('
            if (!c.MoveNext()) goto _fail;

            if (!c.Value.Match(Tokens._LPAR, this)) 
            {
                this.Failed(c.Value);
                goto _fail;
            } else this.Matched(c.Value);

            
            lpar1 = c.Value;

            if (!c.MoveNext()) goto _fail;

// Marks the keyword token so that Restore below can bring the cursor back to it for the TIME
// attempt.
c.Save();
flags &= 0b10;

            // DATE
            if (!c.Value.Match(Tokens._DATE, this)) 
            {
                this.Failed(c.Value);
                // DATE did not match; jump straight to the TIME attempt, since the cursor still
                // sits on the keyword token.
                goto _1;
            } else this.Matched(c.Value);
            
            _0:
            date = c.Value;

            // ')'
            if (c.MoveNext()) 
            {
                if (!c.Value.Match(Tokens._RPAR, this)) 
                {
                    this.Failed(c.Value);
                }
                else
                {
                    this.Matched(c.Value);
                    rpar2 = c.Value;
                    goto success;
                }
            }

// The ')' was missing or wrong after the keyword, so go back to the keyword token before trying
// TIME.
c.Restore();
            
            _1:
            if ((flags & 0b01) == 0)
            {
                // Set before TIME is tried. If TIME matches but ')' then fails, control returns to
                // _1 with this bit set and falls through to Rollback, so the parse fails instead
                // of looping. For example, '(TIME 5' matches '(' and TIME, misses ')', and returns
                // null.
                flags |= 0b01;

                // TIME
                if (c.Value.Match(Tokens._TIME, this)) 
                {
                    this.Matched(c.Value);
                    goto _0;
                }
                this.Failed(c.Value);
            }
            c.Rollback();

            
        _fail:
        c.Reset(index);
        
        goto fail;
        success:
        c.SyncParent();
        // The node is built from the '(' token, the keyword and the ')' token.
        return CreateArgumentListForAmbiguousCastOrFunction(lpar1,date,rpar2);
        }
        
        fail:
        return null;

    }

    protected virtual TdCastArgument CastArgument(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        int index;

        Token lpar1 = null;
        TdCastArgumentValue result1 = null;
        TdCastArgumentValue final1 = null;
        Token rpar2 = null;

// <cast_argument> ::= '(' <cast_argument_value> ')'    |    '(' <cast_argument> ')'

        if (s.Alloc(out c))
        {

            // Each alternative allocates its own cursor from s and resets to this index on
            // failure, so the second alternative sees the same tokens as the first.
            index = c.RootIndex;

            // '('            
            if (!c.MoveNext()) goto _0;

            if (!c.Value.Match(Tokens._LPAR, this)) 
            {
                this.Failed(c.Value);
                goto _0;
            } else this.Matched(c.Value);

            
            lpar1 = c.Value;


            // <cast_argument_value>
c.Save();
            // The sub-parse gets a fragment starting at the cursor. Save pairs with Rollback on
            // failure, or with Sync then Commit on success, and every sub-call in these methods
            // follows this pattern.
            result1 = CastArgumentValue(c.CreateFragment());
            if (result1.IsFail()) 
            {
c.Rollback();
                goto _0;
            }
c.Sync();

c.Commit();
            final1 = result1;

            // ')'
            if (!c.MoveNext()) goto _0;

            if (!c.Value.Match(Tokens._RPAR, this)) 
            {
                this.Failed(c.Value);
                goto _0;
            } else this.Matched(c.Value);
            
            rpar2 = c.Value;
            goto _1;

            
        _0:
        c.Reset(index);
        
        goto _2;
        _1:
        c.SyncParent();
        // First alternative succeeded: the node keeps both parentheses and the parsed value.
        return CreateCastArgument(lpar1,final1,rpar2);
        }
        
        _2:
        
        TdCastArgument result3 = null;
        TdCastArgument final2 = null;

// <cast_argument> ::= '(' <cast_argument> ')'

        if (s.Alloc(out c))
        {

            index = c.RootIndex;

            // '('            
            if (!c.MoveNext()) goto _fail;

            if (!c.Value.Match(Tokens._LPAR, this)) 
            {
                this.Failed(c.Value);
                goto _fail;
            } else this.Matched(c.Value);


            // <cast_argument>
c.Save();
            // The recursion consumes one inner parenthesized cast argument, so nesting depth is
            // limited only by the input.
            result3 = CastArgument(c.CreateFragment());
            if (result3.IsFail()) 
            {
c.Rollback();
                goto _fail;
            }
c.Sync();

c.Commit();
            final2 = result3;

            // ')'
            if (!c.MoveNext()) goto _fail;

            if (!c.Value.Match(Tokens._RPAR, this)) 
            {
                this.Failed(c.Value);
                goto _fail;
            } else this.Matched(c.Value);
            

            c.SyncParent();
            // The outer parentheses are dropped. For '((X))', if the first alternative fails, the
            // result is the node built for '(X)'.
            return final2; // space saving version of ast node.

        _fail:
        c.Reset(index);
        }
        
        return null;

    }

    // <cast_argument_value> ::= <cast_argument_by_type> | <cast_argument_by_data_attribute>
    protected virtual TdCastArgumentValue CastArgumentValue(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        int index;

        TdCastArgumentByType result1 = null;
        TdCastArgumentByType final1 = null;

// <cast_argument_value> ::= <cast_argument_by_type>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


c.Save();
            // This is an ordered choice: the by-type form is tried first, and the by-attribute
            // form only if it fails. Attribute-first input can still end in a type through the
            // trailing clause of CastArgumentByDataAttribute.
            result1 = CastArgumentByType(c.CreateFragment());
            if (result1.IsFail()) 
            {
c.Rollback();
                goto _fail;
            }
c.Sync();

c.Commit();
            final1 = result1;
            
            c.SyncParent();
            return final1; // space saving version of ast node.

        _fail:
        c.Reset(index);
        }
        
        TdCastArgumentByDataAttribute result2 = null;
        TdCastArgumentByDataAttribute final2 = null;

// <cast_argument_value> ::= <cast_argument_by_data_attribute>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


c.Save();
            result2 = CastArgumentByDataAttribute(c.CreateFragment());
            if (result2.IsFail()) 
            {
c.Rollback();
                goto _fail1;
            }
c.Sync();

c.Commit();
            final2 = result2;
            
            c.SyncParent();
            return final2; // space saving version of ast node.

        _fail1:
        c.Reset(index);
        }
        
        // Neither form matched.
        return null;

    }

    // <cast_argument_by_type> ::= <built_in_type> [ ',' <dataattribute> ( ',' <dataattribute> )* ]
    protected virtual TdCastArgumentByType CastArgumentByType(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        // Bit 0 marks that the optional attribute tail was absent or abandoned. Flags is cleared
        // just before the tail is tried, so reaching _1 from a comma or Seq failure always falls
        // back to the bare type.
        uint flags = 0;

        int index;

        SqlDataType result1 = null;
        SqlDataType final1 = null;
        Token tkc = null;
        IList<TdDataTypeAttribute> dataAttribute = null;
        IList<Token> commas = null;
        (IList<Token> commas, IList<TdDataTypeAttribute> dataAttribute, Token tkc) final2 = default;

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


            // <built_in_type>
c.Save();
            // No built-in type means no by-type argument, so control goes to the reset and a null
            // result.
            result1 = BuiltInType(c.CreateFragment());
            if (result1.IsFail()) 
            {
c.Rollback();
                goto _2;
            }
c.Sync();

c.Commit();
            final1 = result1;
            
c.Save();
            // No token follows the type, so the tail is absent and the type is returned alone.
            if (!c.MoveNext()) 
            {
                flags |= 0b01;
                goto _3;
            }
flags &= 0b10;
            // Snapshot of the tail bindings, all still null here, for restoring if the tail fails
            // partway.
            final2 = (commas,dataAttribute,tkc);

            // ','
            if (!c.Value.Match(Tokens._COMMA, this)) 
            {
                this.Failed(c.Value);
                goto _1;
            } else this.Matched(c.Value);
            
            tkc = c.Value;


            // <dataattribute> ( ',' <dataattribute> )*
c.Save();
            var fragment = c.CreateFragment();
            // Seq parses attributes separated by commas into dataAttribute and commas. The 1 and
            // int.MaxValue arguments bound how many attributes it accepts.
            if (!Seq(this,ref fragment,(p, f) => p.CastArgumentDataAttribute(f),Tokens._COMMA,ref dataAttribute,ref commas, false, 1, int.MaxValue ).IsFail()) 
            {
c.Sync();

c.Commit();
                goto _3;
            }
c.Rollback();
            

            _1:
            if ((flags & 0b01) == 0)
            {
// Restore goes back to the token after the type, and the snapshot clears any partial bindings. A
// comma that is not followed by a valid attribute is therefore not consumed, and only the type is
// kept.
c.Restore();
                flags |= 0b01;
                commas = final2.commas;
                dataAttribute = final2.dataAttribute;
                tkc = final2.tkc;
                goto _3;        
            }

c.Rollback();

            
        _2:
        c.Reset(index);
        
        goto _4;
        _3:
        c.SyncParent();
        // tkc, dataAttribute and commas are null when the tail was absent or abandoned.
        return CreateCastArgumentByType(final1,tkc,dataAttribute,commas);
        }
        
        _4:
        
        return null;

    }

    
    // <dataattribute> [ ',' <dataattribute> ]*
    protected virtual TdCastArgumentByDataAttribute CastArgumentByDataAttribute(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;

        // Bit 0 works as in CastArgumentByType: it marks an absent or abandoned trailing ', type'
        // clause.
        uint flags = 0;

        int index;

        TdDataTypeAttribute dataAttr1 = null;
        IList<TdDataTypeAttribute> dataAttr2 = null;
        IList<Token> commas = null;
        TdDataTypeAttribute dataAttr3 = null;
        Token tkc = null;
        TdCastArgumentByType cat2 = null;
        TdCastArgumentByType cat = null;
        (TdCastArgumentByType cat, Token tkc) final1 = default;
        (int dataAttribute, int commas) tuple1 = default;


// <cast_argument_by_data_attribute> ::= <dataattribute> [ ',' <dataattribute> ]* [ ',' <cast_argument_by_type> ]?

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


            // <dataattribute>
c.Save();
            dataAttr1 = CastArgumentDataAttribute(c.CreateFragment());
            if (dataAttr1.IsFail()) 
            {
c.Rollback();
                goto _5;
            }
c.Sync();

c.Commit();
            // dataAttr2 collects every attribute in order; the first one is added before the loop.
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dataAttr2,dataAttr1);


            _0:
            c.Save();
            if (!c.MoveNext()) goto _3;
            // The list counts are taken before this pass adds anything, so _1 can trim both lists
            // back to them.
            tuple1 = (dataAttr2?.Count??0,commas?.Count??0);

            // ','
            if (!c.Value.Match(Tokens._COMMA, this)) 
            {
                this.Failed(c.Value);
                goto _1;
            } else this.Matched(c.Value);
            
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref commas,c.Value);


            // <dataattribute>
c.Save();
            dataAttr3 = CastArgumentDataAttribute(c.CreateFragment());
            if (dataAttr3.IsFail()) 
            {
c.Rollback();
                goto _1;
            }
c.Sync();

c.Commit();
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref dataAttr2,dataAttr3);


            
c.Commit();
            goto _0;

            // Trims the partial pass. For 'A , B , X', where X is not an attribute, the third pass
            // saves counts (2,1), adds a second comma, fails on X, and trims commas back to 1,
            // leaving 'A , B'.
            _1:
             
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(dataAttr2,tuple1.dataAttribute); 
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(commas,tuple1.commas);
            
            // All three loop exits reach this point: no next token, no comma, or no attribute
            // after the comma.
            _3:
c.Rollback();

c.Save();
            // Optional trailing ', <cast_argument_by_type>'; running out of tokens here simply
            // ends the argument.
            if (!c.MoveNext()) 
            {
                flags |= 0b01;
                goto _6;
            }
            flags &= 0b10;
            final1 = (cat,tkc);

            // ','
            if (!c.Value.Match(Tokens._COMMA, this)) 
            {
                this.Failed(c.Value);
                goto _2;
            } else this.Matched(c.Value);
            
            tkc = c.Value;


            // <cast_argument_by_type>
c.Save();
            // CastArgumentByType may itself take attributes after the type, so attributes can
            // appear on both sides of the type.
            cat2 = CastArgumentByType(c.CreateFragment());
            if (cat2.IsFail()) 
            {
c.Rollback();
                goto _2;
            }
c.Sync();

c.Commit();
            cat = cat2;
            goto _6;

            
            _2:
            if ((flags & 0b01) == 0)
            {
// The trailing clause failed: return to the end of the attribute list and clear cat and tkc from
// the snapshot.
c.Restore();
                flags |= 0b01;
                cat = final1.cat;
                tkc = final1.tkc;
                goto _6;        
            }
            

c.Rollback();

            
        _5:
        c.Reset(index);
        
        goto _7;
        _6:
        c.SyncParent();
        // cat and tkc are null when no trailing type was parsed.
        return CreateCastArgumentByDataAttribute(dataAttr2,commas,tkc,cat);
        }
        
        _7:
        
        return null;

    }

    // <dataattribute> ::= <data_type_attribute> | <casespecific_attribute>
    private TdDataTypeAttribute CastArgumentDataAttribute(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        int index;

        TdDataTypeAttribute result1 = null;
        TdDataTypeAttribute final1 = null;

// <dataattribute> ::= <data_type_attribute>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


c.Save();
            // This is an ordered choice: a data type attribute is tried first, then a CASESPECIFIC
            // attribute from the same start.
            result1 = DataTypeAttribute(c.CreateFragment());
            if (result1.IsFail()) 
            {
c.Rollback();
                goto _0;
            }
c.Sync();

c.Commit();
            final1 = result1;
            
            c.SyncParent();
            return final1; // space saving version of ast node.

        _0:
        c.Reset(index);
        }
        
        TdDataTypeAttribute result2 = null;
        TdDataTypeAttribute final2 = null;

// <dataattribute> ::= <casespecific_attribute>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;


c.Save();
            // The CASESPECIFIC result is returned through the same TdDataTypeAttribute type as the
            // first alternative.
            result2 = CaseSpecificAttribute(c.CreateFragment());
            if (result2.IsFail()) 
            {
c.Rollback();
                goto _fail;
            }
c.Sync();

c.Commit();
            final2 = result2;
            
            c.SyncParent();
            return final2; // space saving version of ast node.

        _fail:
        c.Reset(index);
        }
        
        return null;

    }

    // WITH [ NO ] TIME ZONE
    protected virtual TdWithTimeZoneAttribute WithTimeZoneAttribute(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        int index;

        SqlWithWithoutTimeZone ws = null;
        SqlWithWithoutTimeZone fs2 = null;

// <withtimezone_attribute> ::= <SqlWithWithoutTimeZone>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;

c.Save();
            var fragment = c.CreateFragment();
            // WithWithoutTimeZone takes its fragment by ref, unlike the other sub-parsers here, so
            // the fragment is first stored in a local.
            ws = WithWithoutTimeZone(ref fragment);
            if (ws.IsFail()) 
            {
c.Rollback();
                goto _0;
            }
c.Sync();

c.Commit();
            fs2 = ws;

            c.SyncParent();
            // The parsed WITH or WITHOUT TIME ZONE node is wrapped as this attribute.
            return CreateWithTimeZoneAttribute(fs2);

        _0:
        c.Reset(index);
        }
        
        return null;

    }

    // [AT TIME ZONE addvalue_expression]
    protected virtual TdAtTimeZone AtTimeZone(in Fragment<Token> s)
    {

        CursorForFragment<Token> c;


        int index;

        Token result1 = null;
        TdAtTimeZoneValue value1 = null;
        TdAtTimeZoneValue final1 = null;

// <attimezone_attribute> ::= AT <attimezone_value>

        if (s.Alloc(out c))
        {

            index = c.RootIndex;

            // AT            
            if (!c.MoveNext()) goto _0;

            // Only the AT token is matched here; everything after it is left to AtTimeZoneValue.
            if (!c.Value.Match(Tokens._AT, this)) 
            {
                this.Failed(c.Value);
                goto _0;
            } else this.Matched(c.Value);

            
            result1 = c.Value;


            // <attimezone_value>
c.Save();
            var s1 = c.CreateFragment();
            value1 = AtTimeZoneValue(s1);
            if (value1.IsFail()) 
            {
c.Rollback();
                goto _0;
            }
c.Sync();

            
c.Commit();
            final1 = value1;

            c.SyncParent();
            // Both the AT token and the parsed value go into the node.
            return CreateAtTimeZone(result1,final1);

        _0:
        c.Reset(index);
        }
        
        return null;

    }

}
