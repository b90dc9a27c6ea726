/*
 * Emits Snowflake SQL that evaluates a namespace-aware XML path inside two user-defined functions.
 * CreateHelper and CreateAttributesHelper build the CREATE OR REPLACE FUNCTION statements, and
 * Call builds the expression that passes them a document and an inline STEPS array. Both function
 * bodies run the same depth-first scan: it starts from a NULL root context with an empty prefix
 * map, pops elements off an explicit stack, resolves each tag's prefix against the inherited xmlns
 * declarations, applies the step's predicates, and gathers the matches as the contexts for the
 * next step. The lead function returns the matched elements' XML text as a JSON array, and the
 * attributes function returns one object per match keyed '{uri}local', which AttributeRead reads.
 * A generated call works only once the matching CREATE statement has run, and the layout built by
 * Steps and Term must keep to the indexes the bodies read.
 */
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Owns the helper <c>SSC_XML_NS_SELECT(DOC VARCHAR, STEPS ARRAY, ONE BOOLEAN)</c>,
    /// which evaluates a namespace-resolved XML filter path through a tag scan,
    /// its sibling <c>SSC_XML_NS_SELECT_ATTRIBUTES(DOC VARCHAR, STEPS ARRAY)</c>,
    /// and the inline call sites that build their <c>STEPS</c> operand.
    /// </summary>
    public static class TSqlXmlNamespaceSelectHelper
    {
        /// <summary>The helper's fixed name.</summary>
        public const string HelperName = "SSC_XML_NS_SELECT";

        /// <summary>The sibling attribute-map helper's fixed name.</summary>
        public const string AttributesHelperName = "SSC_XML_NS_SELECT_ATTRIBUTES";

        /// <summary>
        /// Axis code '/' makes only the direct children of each current context into candidates.
        /// The context itself is pushed unflagged, so it descends once. A flagged candidate under
        /// this axis never pushes its own children. Example: with the context at a in
        /// &lt;a&gt;&lt;b&gt;&lt;b/&gt;&lt;/b&gt;&lt;/a&gt;, the step '/b' matches only the outer
        /// b.
        /// </summary>
        private const string ChildAxis = "/";

        /// <summary>
        /// Axis code '//' lets every popped element, matched or not, push its children, so all
        /// descendants of the context become candidates. Children are pushed in reverse and popped
        /// from the end, so they are visited in document order. The context is not itself a
        /// candidate. Example: from the root context, '//b' over
        /// &lt;a&gt;&lt;b&gt;&lt;b/&gt;&lt;/b&gt;&lt;/a&gt; yields both b elements, outer first.
        /// Matches are not deduplicated, so an element reached from two overlapping contexts is
        /// appended once for each of them.
        /// </summary>
        private const string DescendantAxis = "//";

        /// <summary>Attribute value equality compare code.</summary>
        private const string AttributeEqualsCode = "@=";

        /// <summary>Attribute value CONTAINS compare code.</summary>
        private const string AttributeContainsCode = "@~";

        /// <summary>
        /// Element string-value compare code: matches an element whose text,
        /// with inner tags stripped and entities unescaped, contains the needle.
        /// </summary>
        private const string StringValueContainsCode = ".~";

        /// <summary>
        /// Attribute-presence compare code: matches an element that carries
        /// the attribute and whose attribute value contains the needle.
        /// </summary>
        private const string AttributePresentContainsCode = "@?";

        /// <summary>
        /// The <c>SSC_XML_NS_SELECT</c> body: returns the matched elements as a
        /// JSON array of their XML text, or only the first match when <c>ONE</c> is set.
        /// </summary>
        private const string HelperBody =
            """

            DECLARE
              stk ARRAY;
              kids ARRAY;
              keys ARRAY;
              lvl ARRAY;
              nxt ARRAY;
              preds ARRAY;
              item ARRAY;
              n VARCHAR;
              c VARCHAR;
              s OBJECT;
              e OBJECT;
              k VARCHAR;
              t VARCHAR;
              p VARCHAR;
              u VARCHAR;
              v VARCHAR;
              w VARCHAR;
              hit BOOLEAN;
            BEGIN
              IF (DOC IS NULL) THEN
                RETURN NULL;
              END IF;
              lvl := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(NULL, OBJECT_CONSTRUCT()));
              FOR i IN 0 TO ARRAY_SIZE(STEPS) - 1 DO
                nxt := ARRAY_CONSTRUCT();
                FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                  stk := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(lvl[j][0], lvl[j][1], FALSE));
                  WHILE (ARRAY_SIZE(stk) > 0) DO
                    item := stk[ARRAY_SIZE(stk) - 1]::ARRAY;
                    stk := ARRAY_SLICE(stk, 0, ARRAY_SIZE(stk) - 1);
                    c := item[0]::VARCHAR;
                    e := item[1]::OBJECT;
                    IF (item[2]::BOOLEAN) THEN
                      t := GET(PARSE_XML(c, TRUE), '@')::VARCHAR;
                      p := '';
                      IF (POSITION(':' IN t) > 0) THEN
                        p := LEFT(t, POSITION(':' IN t) - 1);
                        t := SUBSTR(t, POSITION(':' IN t) + 1);
                      END IF;
                      u := COALESCE(GET(e, p || ':')::VARCHAR, IFF(p = '', '', NULL));
                      hit := (u = STEPS[i][1]::VARCHAR AND t = STEPS[i][2]::VARCHAR);
                      preds := STEPS[i][3]::ARRAY;
                      FOR q IN 0 TO ARRAY_SIZE(preds) - 1 DO
                        IF (hit) THEN
                          w := preds[q][3]::VARCHAR;
                          v := NULL;
                          IF (preds[q][0]::VARCHAR = '.~') THEN
                            v := REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REGEXP_REPLACE(c, '<[^>]+>', ''), '&#13;', CHR(13)), '&lt;', '<'), '&gt;', '>'), '&apos;', ''''), '&quot;', '"'), '&amp;', '&');
                          ELSE
                            keys := OBJECT_KEYS(PARSE_XML(c, TRUE));
                            FOR m IN 0 TO ARRAY_SIZE(keys) - 1 DO
                              k := SUBSTR(keys[m]::VARCHAR, 2);
                              IF (STARTSWITH(keys[m]::VARCHAR, '@') AND k <> '' AND k <> 'xmlns' AND NOT STARTSWITH(k, 'xmlns:')) THEN
                                p := '';
                                IF (POSITION(':' IN k) > 0) THEN
                                  p := LEFT(k, POSITION(':' IN k) - 1);
                                  k := SUBSTR(k, POSITION(':' IN k) + 1);
                                END IF;
                                u := IFF(p = '', '', IFF(p = 'xml', 'http://www.w3.org/XML/1998/namespace', GET(e, p || ':')::VARCHAR));
                                IF (u = preds[q][1]::VARCHAR AND k = preds[q][2]::VARCHAR) THEN
                                  v := GET(PARSE_XML(c, TRUE), keys[m]::VARCHAR)::VARCHAR;
                                END IF;
                              END IF;
                            END FOR;
                          END IF;
                          IF (preds[q][0]::VARCHAR = '@=') THEN
                            hit := COALESCE(v = w, FALSE);
                          ELSEIF (preds[q][0]::VARCHAR = '@?') THEN
                            hit := COALESCE(CONTAINS(v, w), FALSE);
                          ELSE
                            hit := CONTAINS(COALESCE(v, ''), COALESCE(w, ''));
                          END IF;
                        END IF;
                      END FOR;
                      IF (hit) THEN
                        nxt := ARRAY_APPEND(nxt, ARRAY_CONSTRUCT(c, e));
                        IF (ONE AND i = ARRAY_SIZE(STEPS) - 1) THEN
                          RETURN TO_JSON(ARRAY_CONSTRUCT(c));
                        END IF;
                      END IF;
                    END IF;
                    IF (NOT item[2]::BOOLEAN OR STEPS[i][0]::VARCHAR = '//') THEN
                      IF (c IS NULL) THEN
                        kids := ARRAY_CONSTRUCT(TO_VARCHAR(PARSE_XML(DOC, TRUE)));
                      ELSE
                        kids := ARRAY_CONSTRUCT();
                        IF (IS_ARRAY(GET(PARSE_XML(c, TRUE), '$'))) THEN
                          FOR m IN 0 TO ARRAY_SIZE(GET(PARSE_XML(c, TRUE), '$')) - 1 DO
                            IF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')[m]) = 'XML') THEN
                              kids := ARRAY_APPEND(kids, TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')[m]));
                            END IF;
                          END FOR;
                        ELSEIF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')) = 'XML') THEN
                          kids := ARRAY_CONSTRUCT(TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')));
                        END IF;
                      END IF;
                      FOR m IN 0 TO ARRAY_SIZE(kids) - 1 DO
                        n := kids[ARRAY_SIZE(kids) - 1 - m]::VARCHAR;
                        s := e;
                        keys := OBJECT_KEYS(PARSE_XML(n, TRUE));
                        FOR q IN 0 TO ARRAY_SIZE(keys) - 1 DO
                          k := keys[q]::VARCHAR;
                          IF (k = '@xmlns') THEN
                            s := OBJECT_INSERT(s, ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          ELSEIF (STARTSWITH(k, '@xmlns:')) THEN
                            s := OBJECT_INSERT(s, SUBSTR(k, 8) || ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          END IF;
                        END FOR;
                        stk := ARRAY_APPEND(stk, ARRAY_CONSTRUCT(n, s, TRUE));
                      END FOR;
                    END IF;
                  END WHILE;
                END FOR;
                lvl := nxt;
              END FOR;
              nxt := ARRAY_CONSTRUCT();
              FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                nxt := ARRAY_APPEND(nxt, lvl[j][0]);
              END FOR;
              RETURN TO_JSON(nxt);
            END;

            """;

        /// <summary>
        /// The <c>SSC_XML_NS_SELECT_ATTRIBUTES(DOC, STEPS)</c> body. Same matched
        /// set as the lead helper; returns, per matched element, its own
        /// attributes keyed <c>'{uri}local'</c>.
        /// </summary>
        private const string AttributesHelperBody =
            """

            DECLARE
              stk ARRAY;
              kids ARRAY;
              keys ARRAY;
              lvl ARRAY;
              nxt ARRAY;
              preds ARRAY;
              item ARRAY;
              n VARCHAR;
              c VARCHAR;
              s OBJECT;
              e OBJECT;
              k VARCHAR;
              t VARCHAR;
              p VARCHAR;
              u VARCHAR;
              v VARCHAR;
              w VARCHAR;
              hit BOOLEAN;
            BEGIN
              IF (DOC IS NULL) THEN
                RETURN NULL;
              END IF;
              lvl := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(NULL, OBJECT_CONSTRUCT()));
              FOR i IN 0 TO ARRAY_SIZE(STEPS) - 1 DO
                nxt := ARRAY_CONSTRUCT();
                FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                  stk := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(lvl[j][0], lvl[j][1], FALSE));
                  WHILE (ARRAY_SIZE(stk) > 0) DO
                    item := stk[ARRAY_SIZE(stk) - 1]::ARRAY;
                    stk := ARRAY_SLICE(stk, 0, ARRAY_SIZE(stk) - 1);
                    c := item[0]::VARCHAR;
                    e := item[1]::OBJECT;
                    IF (item[2]::BOOLEAN) THEN
                      t := GET(PARSE_XML(c, TRUE), '@')::VARCHAR;
                      p := '';
                      IF (POSITION(':' IN t) > 0) THEN
                        p := LEFT(t, POSITION(':' IN t) - 1);
                        t := SUBSTR(t, POSITION(':' IN t) + 1);
                      END IF;
                      u := COALESCE(GET(e, p || ':')::VARCHAR, IFF(p = '', '', NULL));
                      hit := (u = STEPS[i][1]::VARCHAR AND t = STEPS[i][2]::VARCHAR);
                      preds := STEPS[i][3]::ARRAY;
                      FOR q IN 0 TO ARRAY_SIZE(preds) - 1 DO
                        IF (hit) THEN
                          w := preds[q][3]::VARCHAR;
                          v := NULL;
                          IF (preds[q][0]::VARCHAR = '.~') THEN
                            v := REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REGEXP_REPLACE(c, '<[^>]+>', ''), '&#13;', CHR(13)), '&lt;', '<'), '&gt;', '>'), '&apos;', ''''), '&quot;', '"'), '&amp;', '&');
                          ELSE
                            keys := OBJECT_KEYS(PARSE_XML(c, TRUE));
                            FOR m IN 0 TO ARRAY_SIZE(keys) - 1 DO
                              k := SUBSTR(keys[m]::VARCHAR, 2);
                              IF (STARTSWITH(keys[m]::VARCHAR, '@') AND k <> '' AND k <> 'xmlns' AND NOT STARTSWITH(k, 'xmlns:')) THEN
                                p := '';
                                IF (POSITION(':' IN k) > 0) THEN
                                  p := LEFT(k, POSITION(':' IN k) - 1);
                                  k := SUBSTR(k, POSITION(':' IN k) + 1);
                                END IF;
                                u := IFF(p = '', '', IFF(p = 'xml', 'http://www.w3.org/XML/1998/namespace', GET(e, p || ':')::VARCHAR));
                                IF (u = preds[q][1]::VARCHAR AND k = preds[q][2]::VARCHAR) THEN
                                  v := GET(PARSE_XML(c, TRUE), keys[m]::VARCHAR)::VARCHAR;
                                END IF;
                              END IF;
                            END FOR;
                          END IF;
                          IF (preds[q][0]::VARCHAR = '@=') THEN
                            hit := COALESCE(v = w, FALSE);
                          ELSEIF (preds[q][0]::VARCHAR = '@?') THEN
                            hit := COALESCE(CONTAINS(v, w), FALSE);
                          ELSE
                            hit := CONTAINS(COALESCE(v, ''), COALESCE(w, ''));
                          END IF;
                        END IF;
                      END FOR;
                      IF (hit) THEN
                        nxt := ARRAY_APPEND(nxt, ARRAY_CONSTRUCT(c, e));
                      END IF;
                    END IF;
                    IF (NOT item[2]::BOOLEAN OR STEPS[i][0]::VARCHAR = '//') THEN
                      IF (c IS NULL) THEN
                        kids := ARRAY_CONSTRUCT(TO_VARCHAR(PARSE_XML(DOC, TRUE)));
                      ELSE
                        kids := ARRAY_CONSTRUCT();
                        IF (IS_ARRAY(GET(PARSE_XML(c, TRUE), '$'))) THEN
                          FOR m IN 0 TO ARRAY_SIZE(GET(PARSE_XML(c, TRUE), '$')) - 1 DO
                            IF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')[m]) = 'XML') THEN
                              kids := ARRAY_APPEND(kids, TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')[m]));
                            END IF;
                          END FOR;
                        ELSEIF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')) = 'XML') THEN
                          kids := ARRAY_CONSTRUCT(TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')));
                        END IF;
                      END IF;
                      FOR m IN 0 TO ARRAY_SIZE(kids) - 1 DO
                        n := kids[ARRAY_SIZE(kids) - 1 - m]::VARCHAR;
                        s := e;
                        keys := OBJECT_KEYS(PARSE_XML(n, TRUE));
                        FOR q IN 0 TO ARRAY_SIZE(keys) - 1 DO
                          k := keys[q]::VARCHAR;
                          IF (k = '@xmlns') THEN
                            s := OBJECT_INSERT(s, ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          ELSEIF (STARTSWITH(k, '@xmlns:')) THEN
                            s := OBJECT_INSERT(s, SUBSTR(k, 8) || ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          END IF;
                        END FOR;
                        stk := ARRAY_APPEND(stk, ARRAY_CONSTRUCT(n, s, TRUE));
                      END FOR;
                    END IF;
                  END WHILE;
                END FOR;
                lvl := nxt;
              END FOR;
              nxt := ARRAY_CONSTRUCT();
              FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                c := lvl[j][0]::VARCHAR;
                e := lvl[j][1]::OBJECT;
                s := OBJECT_CONSTRUCT();
                keys := OBJECT_KEYS(PARSE_XML(c, TRUE));
                FOR m IN 0 TO ARRAY_SIZE(keys) - 1 DO
                  k := SUBSTR(keys[m]::VARCHAR, 2);
                  IF (STARTSWITH(keys[m]::VARCHAR, '@') AND k <> '' AND k <> 'xmlns' AND NOT STARTSWITH(k, 'xmlns:')) THEN
                    p := '';
                    IF (POSITION(':' IN k) > 0) THEN
                      p := LEFT(k, POSITION(':' IN k) - 1);
                      k := SUBSTR(k, POSITION(':' IN k) + 1);
                    END IF;
                    u := IFF(p = '', '', IFF(p = 'xml', 'http://www.w3.org/XML/1998/namespace', GET(e, p || ':')::VARCHAR));
                    IF (u IS NOT NULL) THEN
                      s := OBJECT_INSERT(s, '{' || u || '}' || k, GET(PARSE_XML(c, TRUE), keys[m]::VARCHAR)::VARCHAR, TRUE);
                    END IF;
                  END IF;
                END FOR;
                nxt := ARRAY_APPEND(nxt, s);
              END FOR;
              RETURN TO_JSON(nxt);
            END;

            """;

        /// <summary>
        /// The shared opening of both helper bodies, up to appending a match.
        /// <c>HelperBody</c> equals
        /// <c>WalkHead + FirstMatchReturn + WalkTail + ElementTextsReturn</c>
        /// and <c>AttributesHelperBody</c> equals
        /// <c>WalkHead + WalkTail + AttributesReturn</c>.
        /// </summary>
        private const string WalkHead =
            """

            DECLARE
              stk ARRAY;
              kids ARRAY;
              keys ARRAY;
              lvl ARRAY;
              nxt ARRAY;
              preds ARRAY;
              item ARRAY;
              n VARCHAR;
              c VARCHAR;
              s OBJECT;
              e OBJECT;
              k VARCHAR;
              t VARCHAR;
              p VARCHAR;
              u VARCHAR;
              v VARCHAR;
              w VARCHAR;
              hit BOOLEAN;
            BEGIN
              IF (DOC IS NULL) THEN
                RETURN NULL;
              END IF;
              lvl := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(NULL, OBJECT_CONSTRUCT()));
              FOR i IN 0 TO ARRAY_SIZE(STEPS) - 1 DO
                nxt := ARRAY_CONSTRUCT();
                FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                  stk := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(lvl[j][0], lvl[j][1], FALSE));
                  WHILE (ARRAY_SIZE(stk) > 0) DO
                    item := stk[ARRAY_SIZE(stk) - 1]::ARRAY;
                    stk := ARRAY_SLICE(stk, 0, ARRAY_SIZE(stk) - 1);
                    c := item[0]::VARCHAR;
                    e := item[1]::OBJECT;
                    IF (item[2]::BOOLEAN) THEN
                      t := GET(PARSE_XML(c, TRUE), '@')::VARCHAR;
                      p := '';
                      IF (POSITION(':' IN t) > 0) THEN
                        p := LEFT(t, POSITION(':' IN t) - 1);
                        t := SUBSTR(t, POSITION(':' IN t) + 1);
                      END IF;
                      u := COALESCE(GET(e, p || ':')::VARCHAR, IFF(p = '', '', NULL));
                      hit := (u = STEPS[i][1]::VARCHAR AND t = STEPS[i][2]::VARCHAR);
                      preds := STEPS[i][3]::ARRAY;
                      FOR q IN 0 TO ARRAY_SIZE(preds) - 1 DO
                        IF (hit) THEN
                          w := preds[q][3]::VARCHAR;
                          v := NULL;
                          IF (preds[q][0]::VARCHAR = '.~') THEN
                            v := REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REGEXP_REPLACE(c, '<[^>]+>', ''), '&#13;', CHR(13)), '&lt;', '<'), '&gt;', '>'), '&apos;', ''''), '&quot;', '"'), '&amp;', '&');
                          ELSE
                            keys := OBJECT_KEYS(PARSE_XML(c, TRUE));
                            FOR m IN 0 TO ARRAY_SIZE(keys) - 1 DO
                              k := SUBSTR(keys[m]::VARCHAR, 2);
                              IF (STARTSWITH(keys[m]::VARCHAR, '@') AND k <> '' AND k <> 'xmlns' AND NOT STARTSWITH(k, 'xmlns:')) THEN
                                p := '';
                                IF (POSITION(':' IN k) > 0) THEN
                                  p := LEFT(k, POSITION(':' IN k) - 1);
                                  k := SUBSTR(k, POSITION(':' IN k) + 1);
                                END IF;
                                u := IFF(p = '', '', IFF(p = 'xml', 'http://www.w3.org/XML/1998/namespace', GET(e, p || ':')::VARCHAR));
                                IF (u = preds[q][1]::VARCHAR AND k = preds[q][2]::VARCHAR) THEN
                                  v := GET(PARSE_XML(c, TRUE), keys[m]::VARCHAR)::VARCHAR;
                                END IF;
                              END IF;
                            END FOR;
                          END IF;
                          IF (preds[q][0]::VARCHAR = '@=') THEN
                            hit := COALESCE(v = w, FALSE);
                          ELSEIF (preds[q][0]::VARCHAR = '@?') THEN
                            hit := COALESCE(CONTAINS(v, w), FALSE);
                          ELSE
                            hit := CONTAINS(COALESCE(v, ''), COALESCE(w, ''));
                          END IF;
                        END IF;
                      END FOR;
                      IF (hit) THEN
                        nxt := ARRAY_APPEND(nxt, ARRAY_CONSTRUCT(c, e));

            """;

        /// <summary>
        /// First-match short-circuit of the lead helper: returns the first
        /// match of the last step when <c>ONE</c> is set.
        /// </summary>
        private const string FirstMatchReturn =
            """
                        IF (ONE AND i = ARRAY_SIZE(STEPS) - 1) THEN
                          RETURN TO_JSON(ARRAY_CONSTRUCT(c));
                        END IF;

            """;

        /// <summary>
        /// Shared walk tail: closes the match handling and pushes the child
        /// elements, with their in-scope namespaces, onto the stack.
        /// </summary>
        private const string WalkTail =
            """
                      END IF;
                    END IF;
                    IF (NOT item[2]::BOOLEAN OR STEPS[i][0]::VARCHAR = '//') THEN
                      IF (c IS NULL) THEN
                        kids := ARRAY_CONSTRUCT(TO_VARCHAR(PARSE_XML(DOC, TRUE)));
                      ELSE
                        kids := ARRAY_CONSTRUCT();
                        IF (IS_ARRAY(GET(PARSE_XML(c, TRUE), '$'))) THEN
                          FOR m IN 0 TO ARRAY_SIZE(GET(PARSE_XML(c, TRUE), '$')) - 1 DO
                            IF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')[m]) = 'XML') THEN
                              kids := ARRAY_APPEND(kids, TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')[m]));
                            END IF;
                          END FOR;
                        ELSEIF (TYPEOF(GET(PARSE_XML(c, TRUE), '$')) = 'XML') THEN
                          kids := ARRAY_CONSTRUCT(TO_VARCHAR(GET(PARSE_XML(c, TRUE), '$')));
                        END IF;
                      END IF;
                      FOR m IN 0 TO ARRAY_SIZE(kids) - 1 DO
                        n := kids[ARRAY_SIZE(kids) - 1 - m]::VARCHAR;
                        s := e;
                        keys := OBJECT_KEYS(PARSE_XML(n, TRUE));
                        FOR q IN 0 TO ARRAY_SIZE(keys) - 1 DO
                          k := keys[q]::VARCHAR;
                          IF (k = '@xmlns') THEN
                            s := OBJECT_INSERT(s, ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          ELSEIF (STARTSWITH(k, '@xmlns:')) THEN
                            s := OBJECT_INSERT(s, SUBSTR(k, 8) || ':', GET(PARSE_XML(n, TRUE), k)::VARCHAR, TRUE);
                          END IF;
                        END FOR;
                        stk := ARRAY_APPEND(stk, ARRAY_CONSTRUCT(n, s, TRUE));
                      END FOR;
                    END IF;
                  END WHILE;
                END FOR;
                lvl := nxt;
              END FOR;

            """;

        /// <summary>Lead helper return: the matched elements' XML text as a JSON array.</summary>
        private const string ElementTextsReturn =
            """
              nxt := ARRAY_CONSTRUCT();
              FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                nxt := ARRAY_APPEND(nxt, lvl[j][0]);
              END FOR;
              RETURN TO_JSON(nxt);
            END;

            """;

        /// <summary>Attributes helper return: each matched element's
        /// attributes keyed <c>'{uri}local'</c>, as a JSON array.</summary>
        private const string AttributesReturn =
            """
              nxt := ARRAY_CONSTRUCT();
              FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
                c := lvl[j][0]::VARCHAR;
                e := lvl[j][1]::OBJECT;
                s := OBJECT_CONSTRUCT();
                keys := OBJECT_KEYS(PARSE_XML(c, TRUE));
                FOR m IN 0 TO ARRAY_SIZE(keys) - 1 DO
                  k := SUBSTR(keys[m]::VARCHAR, 2);
                  IF (STARTSWITH(keys[m]::VARCHAR, '@') AND k <> '' AND k <> 'xmlns' AND NOT STARTSWITH(k, 'xmlns:')) THEN
                    p := '';
                    IF (POSITION(':' IN k) > 0) THEN
                      p := LEFT(k, POSITION(':' IN k) - 1);
                      k := SUBSTR(k, POSITION(':' IN k) + 1);
                    END IF;
                    u := IFF(p = '', '', IFF(p = 'xml', 'http://www.w3.org/XML/1998/namespace', GET(e, p || ':')::VARCHAR));
                    IF (u IS NOT NULL) THEN
                      s := OBJECT_INSERT(s, '{' || u || '}' || k, GET(PARSE_XML(c, TRUE), keys[m]::VARCHAR)::VARCHAR, TRUE);
                    END IF;
                  END IF;
                END FOR;
                nxt := ARRAY_APPEND(nxt, s);
              END FOR;
              RETURN TO_JSON(nxt);
            END;

            """;

        /// <summary>The shared SQL emitter.</summary>
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>The shared Snowflake SQL emitter.</summary>
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Builds the call-site expression. For
        /// <see cref="TSqlXmlNamespaceSelection.Attributes"/> it is
        /// <c>SSC_XML_NS_SELECT_ATTRIBUTES(&lt;document&gt;, &lt;steps&gt;)</c>;
        /// otherwise <c>SSC_XML_NS_SELECT(&lt;document&gt;, &lt;steps&gt;, &lt;one&gt;)</c>,
        /// where <c>&lt;one&gt;</c> is <c>TRUE</c> for
        /// <see cref="TSqlXmlNamespaceSelection.ElementTexts"/> and <c>FALSE</c> otherwise.
        /// </summary>
        /// <param name="documentText">Expression yielding the XML document text.</param>
        /// <param name="path">The filter-path structure.</param>
        /// <param name="variableReference">Lowers a variable operand name to its expression.</param>
        /// <param name="selection">What the call site returns.</param>
        public static SqlExpr Call(
            SqlExpr documentText,
            TSqlXmlNamespacedFilterPath path,
            Func<string, SqlExpr> variableReference,
            TSqlXmlNamespaceSelection selection)
        {
            // STEPS is built once and has the same shape for both helpers. The attribute maps
            // therefore cover exactly the elements the lead helper matches when ONE is false.
            // Variable operands are lowered inside this expression through variableReference, so
            // their values are supplied with each call rather than fixed in the function body.
            SqlExpr steps = Steps(path, variableReference);
            // Arguments are positional and follow the order CreateFunction declares: DOC, STEPS,
            // then ONE for the lead helper only. ONE is TRUE only for ElementTexts. With ONE TRUE,
            // the lead helper returns as soon as a candidate passes the last step, giving a
            // one-element array such as ["<b/>"]. With ONE FALSE, it returns every match of the
            // last step. If nothing matches, the lead helper returns an empty JSON array. A NULL
            // document gives NULL from either helper.
            return selection == TSqlXmlNamespaceSelection.Attributes
                ? TSqlXmlNodeEmit.Function(
                    AttributesHelperName,
                    documentText,
                    steps)
                : TSqlXmlNodeEmit.Function(
                    HelperName,
                    documentText,
                    steps,
                    Sql.LiteralExpr(selection == TSqlXmlNamespaceSelection.ElementTexts
                        ? Miberia.AnsiSql.AST.SqlLiteral.True
                        : Miberia.AnsiSql.AST.SqlLiteral.False));
        }

        /// <summary>
        /// Reads one attribute value from an attribute map returned by the
        /// attributes helper: <c>GET(&lt;map&gt;, '{uri}local')</c>.
        /// </summary>
        public static SqlExpr AttributeRead(SqlExpr attributes, string uri, string localName)
        {
            // The key must be built the same way the attributes helper builds it: '{' + uri + '}'
            // + local name. An unprefixed attribute is stored with an empty uri, as in {}id, not
            // under the element's default namespace. An xml: attribute is stored under the W3C XML
            // namespace URI. Attributes whose prefix has no in-scope declaration are left out of
            // the map, so reading them yields NULL. The key goes through StringLiteral, so any
            // single quote in it is doubled.
            return TSqlXmlNodeEmit.Function(
                "GET",
                attributes,
                StringLiteral("{" + uri + "}" + localName));
        }

        /// <summary>Builds the <c>CREATE OR REPLACE FUNCTION
        /// SSC_XML_NS_SELECT(DOC VARCHAR, STEPS ARRAY, ONE BOOLEAN) RETURNS
        /// VARCHAR</c> statement.</summary>
        public static ISqlStatement CreateHelper()
            => CreateFunction(HelperName, HelperBody,
                Sql.ParameterDeclarationValue(
                    Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean, default)),
                    null, Sql.SimpleName("ONE")));

        /// <summary>Builds the <c>CREATE OR REPLACE FUNCTION
        /// SSC_XML_NS_SELECT_ATTRIBUTES(DOC VARCHAR, STEPS ARRAY) RETURNS
        /// VARCHAR</c> statement.</summary>
        public static ISqlStatement CreateAttributesHelper()
            => CreateFunction(AttributesHelperName, AttributesHelperBody);

        /// <summary>
        /// Shared builder for both CREATE statements. DOC and STEPS always come first and
        /// extraParameters follow them, so the lead helper's ONE lands third, matching the
        /// positional call in Call. Both functions get the string return type and LANGUAGE SQL, and
        /// the body constant is emitted as a string body. The DECLARE/BEGIN block therefore travels
        /// as text and is not built from AST nodes.
        /// </summary>
        private static ISqlStatement CreateFunction(
            string name,
            string body,
            params SqlParameterDeclaration[] extraParameters)
        {
            // DOC uses the string type with no length argument. The bodies test it for NULL before
            // doing anything else. They parse it with PARSE_XML(DOC, TRUE) only when the walk
            // expands the root context, which turns the whole document into the first and only
            // child.
            SqlParameterDeclaration docParameter = Sql.ParameterDeclarationValue(
                Sf.StringType(null),
                null,
                Sql.SimpleName("DOC"));
            // STEPS is an untyped ARRAY. The bodies index each entry as [axis, uri, local,
            // predicates] and each predicate as [code, uri, local, operand]. Nothing checks that
            // shape, so the arrays built by Steps and Term are the only agreement between caller
            // and function.
            SqlParameterDeclaration stepsParameter = Sql.ParameterDeclarationValue(
                Sf.ArrayType(null, null, null),
                null,
                Sql.SimpleName("STEPS"));
            // This order fixes the SQL signature. Call passes its arguments by position, so
            // reordering here would misalign every generated call.
            SqlParameterDeclaration[] parameters =
            [
                docParameter,
                stepsParameter,
                ..extraParameters
            ];

            // OR REPLACE lets the statement be issued again over an existing function with the
            // same name and signature without failing.
            SqlStartOption[] options =
            [
                Sql.OrReplace()
            ];

            // LANGUAGE SQL makes the body Snowflake Scripting. The DECLARE/BEGIN/END block, the
            // FOR and WHILE loops and the early RETURN in the body constants all depend on it.
            ISqlRoutineCharacteristic[] languageOption =
            [
                Sql.LanguageClause(Sf.SpecificLanguague(
                    Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.SQL)))
            ];

            // The return type is the string type because both bodies finish with TO_JSON or RETURN
            // NULL. The result is JSON text rather than a semi-structured value.
            return Sf.CreateFunction(
                Sql.CreateFunctionStart(options),
                Sql.SimpleName(name),
                Sql.ParameterList(true, parameters, true),
                Sql.ReturnsClause(Sql.ReturnsDataType(Sf.StringType(null))),
                languageOption,
                body: Sf.AsStringBody(Sf.ProcedureBodyString(body)));
        }

        /// <summary>
        /// The inline <c>STEPS</c> operand: per step
        /// <c>[axisCode, uri, localName, predicates[]]</c> with each
        /// predicate <c>[compareCode, uri, localName, operand]</c>.
        /// </summary>
        private static SqlExpr Steps(
            TSqlXmlNamespacedFilterPath path,
            Func<string, SqlExpr> variableReference)
        {
            // Each path step becomes [axisCode, uri, localName, predicates]. Example: a descendant
            // step for local name item in urn:a, with one attribute-equals term on an unprefixed
            // id and the literal 7, gives ARRAY_CONSTRUCT('//', 'urn:a', 'item',
            // ARRAY_CONSTRUCT(ARRAY_CONSTRUCT('@=', '', 'id', '7'))). The helper reads these by
            // position, so this order must stay in step with the bodies.
            SqlExpr[] stepExprs = path.Steps.Select(step =>
            {
                // Terms keep their order, and the helper ANDs them. It evaluates a term only while
                // the candidate still matches, so the first failing term ends the check. A step
                // with no terms gives an empty ARRAY_CONSTRUCT(), and the candidate then matches
                // on namespace and local name alone.
                SqlExpr[] termExprs = step.Predicates.Select(term => Term(term, variableReference)).ToArray();
                // The helper compares step.Uri and step.LocalName exactly with the candidate's
                // resolved name. The in-scope map includes declarations on the candidate itself.
                // An unprefixed element resolves to the nearest default namespace, or to the empty
                // string, so a no-namespace step needs an empty Uri. An undeclared prefix resolves
                // to NULL and never matches. Example: <p:x xmlns:p="urn:a"/> matches uri urn:a
                // with local name x.
                return TSqlXmlNodeEmit.Function(
                    "ARRAY_CONSTRUCT",
                    StringLiteral(AxisCode(step)),
                    StringLiteral(step.Uri),
                    StringLiteral(step.LocalName),
                    TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT", termExprs));
            }).ToArray();
            // Steps apply in array order. The elements matched by step i, each with its in-scope
            // namespace map, become the contexts for step i+1, and the helper returns what the
            // last step matches.
            return TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT", stepExprs);
        }

        /// <summary>The helper-side axis code per step: <c>/</c> child,
        /// <c>//</c> descendant.</summary>
        private static string AxisCode(TSqlXmlNamespacedFilterPath.Step step)
            => step.IsDescendant ? DescendantAxis : ChildAxis;

        /// <summary>
        /// One predicate term on the helper's surface:
        /// <c>[compareCode, attributeUri, attributeLocalName, operand]</c>, where
        /// the operand is the variable's expression or a string literal.
        /// </summary>
        private static SqlExpr Term(
            TSqlXmlNamespacedFilterPath.Term term,
            Func<string, SqlExpr> variableReference)
        {
            // '@=' needs the attribute value to equal the operand exactly, and an absent attribute
            // fails. '@?' needs the value to contain the operand, and an absent attribute also
            // fails. '@~' treats an absent attribute as the empty string, so an empty operand
            // matches even when the attribute is missing. Every other kind maps to '.~', which
            // tests the element text after tags are stripped and entities are decoded. &amp; is
            // decoded last, so "&amp;lt;" becomes "&lt;". For '.~', the helper ignores the
            // attribute uri and local name.
            string compareCode = term.Kind switch
            {
                TSqlXmlNamespacedFilterPath.TermKind.AttributeEquals => AttributeEqualsCode,
                TSqlXmlNamespacedFilterPath.TermKind.AttributeContains => AttributeContainsCode,
                TSqlXmlNamespacedFilterPath.TermKind.AttributePresentContains => AttributePresentContainsCode,
                _ => StringValueContainsCode,
            };
            // A variable operand is used as its lowered expression, and otherwise the literal is
            // used, with a null literal becoming the empty string. When the needle is NULL at run
            // time, '@=' and '@?' evaluate to false through COALESCE. '@~' and '.~' treat it as
            // the empty string, so any candidate passes, with or without the attribute.
            string? variableName = term.Operand.VariableName;
            // The variable expression goes into STEPS unquoted, while a literal goes through
            // StringLiteral, so a value such as O'Neil becomes 'O''Neil'.
            SqlExpr operand = variableName is not null
                ? variableReference(variableName)
                : StringLiteral(term.Operand.Literal ?? string.Empty);
            // Attribute names resolve differently from element names. An unprefixed attribute gets
            // an empty uri whatever the default namespace. The xml prefix maps to the W3C XML
            // namespace URI. Any other prefix is looked up in the in-scope map. xmlns and xmlns:
            // declarations are never compared. If two attributes resolve to the same uri and local
            // name, the value met last in key order is the one compared.
            return TSqlXmlNodeEmit.Function(
                "ARRAY_CONSTRUCT",
                StringLiteral(compareCode),
                StringLiteral(term.AttributeUri),
                StringLiteral(term.AttributeLocalName),
                operand);
        }

        /// <summary>A plain string literal with single quotes doubled.</summary>
        private static SqlExpr StringLiteral(string value)
            => Sql.LiteralExpr(Sql.Literal(value.Replace("'", "''")));
    }
}
