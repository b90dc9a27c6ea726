/*
 * Recursive-descent parsing routines for Python class definitions, `for` and `while` loops, plus
 * small test rules that match one sub-rule followed by one fixed token. Each rule gets a cursor
 * over its fragment and tries its parts in order. Before a sub-rule it calls Save and creates a
 * child fragment; if the sub-rule fails it calls Rollback, and if it succeeds it calls Sync and
 * Commit. A rule with optional parts keeps a bit per optional part in `retryFlags`. When a later
 * part fails, it restores and retries without that optional part, at most once per bit. The public
 * and private Parse entry points wrap one rule and accept the result only when no token remains
 * after it.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AllocOps = Zenletia.Matchine.Runtime.Matcher.AllocOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<Snowflake.SnowConvert.Python.AST.PySource>
    {
        /// <summary>
        /// Entry point over a whole token sequence. It runs ClassDef on a fragment of all the
        /// tokens and returns the node only if the rule succeeds and MoveNext then reports no
        /// further token. So `class A: ...` followed by stray tokens yields null rather than a
        /// partial match. Every failing path ends with Reset to the root index captured after
        /// allocation, then returns null.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyClassDef ParseClassDef(System.Collections.Generic.IEnumerable<Token> tokens) {
              CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyClassDef parsed = null;
              Snowflake.SnowConvert.Python.AST.PyClassDef result = null;
              // If the cursor cannot be allocated, rootIndex stays 0 and control falls through to
              // the final Reset and null return.
              if (AllocOps.MλAlloc(tokens, ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsed = ClassDef(in fragment);
                if (MatcherOps.MλIsFail(parsed)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  result = parsed;
                  // A false MoveNext means ClassDef consumed the input to its end; any leftover
                  // token sends control to the failure path below even though `parsed` succeeded.
                  if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    return result;
                  }
                }
              }
              // Reached on allocation failure, rule failure, or trailing tokens alike.
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Matches an optional Decorators, the `class` token, Name, an optional TailArguments, a
        /// colon and a Block, then builds the node with CreateClassDef. Both optional parts are
        /// tried first and dropped on a retry if something later fails. Bit 2 of `retryFlags`
        /// covers decorators and bit 1 covers tail arguments; a set bit means that retry is used up
        /// or not needed. Trace for `class A: body`: Decorators fails, so bit 2 is set. `class` and
        /// `A` match, and TailArguments fails on `:`. The inner loop sets bit 1, restores and
        /// retries. The colon and Block then match, and the node is built with null decorators and
        /// null tail arguments.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyClassDef ClassDef(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              uint retryFlags = 0u;
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyDecorators decoratorsResult = null;
              Snowflake.SnowConvert.Python.AST.PyDecorators decorators = null;
              Token classToken = null;
              Snowflake.SnowConvert.Python.AST.PyName nameResult = null;
              Snowflake.SnowConvert.Python.AST.PyName name = null;
              Snowflake.SnowConvert.Python.AST.PyTailArguments tailArgumentsResult = null;
              Snowflake.SnowConvert.Python.AST.PyTailArguments tailArguments = null;
              Token colon = null;
              Snowflake.SnowConvert.Python.AST.PyBlock blockResult = null;
              Snowflake.SnowConvert.Python.AST.PyBlock block = null;
              // These copies hold the values the optional parts had before being tried (null at
              // entry), so a retry can put them back after Restore.
              Snowflake.SnowConvert.Python.AST.PyTailArguments savedTailArguments = tailArguments;
              Snowflake.SnowConvert.Python.AST.PyDecorators savedDecorators = decorators;
              Fragment<Token> ruleFragment;

              // When allocation fails, `enterAtTailRetry` below starts the loop as if the header
              // had matched and tail arguments had failed, so only the retry branches run.
              bool allocated = fragment.MλAlloc(ref cursor);
              if (allocated) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // Clears bit 2 before the decorators attempt; it is set again either when
                // Decorators fails (nothing to drop) or when the no-decorators retry has been
                // spent.
                retryFlags &= 0xfffffffd;
                savedDecorators = decorators;
                cursor.c.Save();
                ruleFragment = cursor.c.CreateFragment();
                decoratorsResult = Decorators(in ruleFragment);
                // A failed Decorators is not an error: the flag is set so no later retry is made
                // for it, and Restore returns the cursor for the `class` token to be read next.
                if (MatcherOps.MλIsFail(decoratorsResult)) {
                  cursor.c.Rollback();
                  retryFlags |= 2u;
                  cursor.c.Restore();
                  decorators = savedDecorators;
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  decorators = decoratorsResult;
                }
              }

              // The outer loop runs at most twice when decorators matched: once with them, and
              // once after Restore without them.
              bool enterAtTailRetry = !allocated;
              while (true) {
                bool headerMatched = enterAtTailRetry;
                bool tailArgumentsFailed = enterAtTailRetry;
                enterAtTailRetry = false;
                // A `class` token mismatch, a missing token or a Name failure leaves
                // `headerMatched` false. Control then goes straight to the decorators retry check.
                if (!headerMatched && cursor.c.MoveNext()) {
                  if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._CLASS, this, new RObjectType()))) {
                    this.MλFailed(cursor.c.Value);
                  } else {
                    this.MλMatched(cursor.c.Value);
                    classToken = cursor.c.Value;
                    cursor.c.Save();
                    ruleFragment = cursor.c.CreateFragment();
                    nameResult = Name(in ruleFragment);
                    if (MatcherOps.MλIsFail(nameResult)) {
                      cursor.c.Rollback();
                    } else {
                      cursor.c.Sync();
                      cursor.c.Commit();
                      name = nameResult;
                      cursor.c.Save();
                      retryFlags &= 0xfffffffe;
                      savedTailArguments = tailArguments;
                      cursor.c.Save();
                      ruleFragment = cursor.c.CreateFragment();
                      tailArgumentsResult = TailArguments(in ruleFragment);
                      // Tail arguments failing only marks `tailArgumentsFailed`. The header still
                      // counts as matched, and the inner loop skips the colon attempt and goes to
                      // the retry without tail arguments.
                      if (MatcherOps.MλIsFail(tailArgumentsResult)) {
                        cursor.c.Rollback();
                        tailArgumentsFailed = true;
                      } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        tailArguments = tailArgumentsResult;
                      }
                      // Set once `class` and Name have matched, whether or not TailArguments
                      // matched.
                      headerMatched = true;
                    }
                  }
                }

                if (headerMatched) {
                  while (true) {
                    // The colon is read from wherever the cursor stands: after the tail arguments
                    // on the first pass, or after the Name once the tail-arguments retry has
                    // restored the cursor.
                    if (!tailArgumentsFailed && cursor.c.MoveNext()) {
                      if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COLON, this, new RObjectType()))) {
                        this.MλFailed(cursor.c.Value);
                      } else {
                        this.MλMatched(cursor.c.Value);
                        colon = cursor.c.Value;
                        cursor.c.Save();
                        ruleFragment = cursor.c.CreateFragment();
                        blockResult = Block(in ruleFragment);
                        if (MatcherOps.MλIsFail(blockResult)) {
                          cursor.c.Rollback();
                        } else {
                          cursor.c.Sync();
                          cursor.c.Commit();
                          block = blockResult;
                          cursor.c.SyncParent();
                          // SyncParent is called only on this success path, before building the
                          // node from all captured parts.
                          return CreateClassDef(decorators, classToken, name, tailArguments, colon, block);
                        }
                      }
                    }
                    // Cleared so the retry pass actually tries the colon again instead of skipping
                    // it.
                    tailArgumentsFailed = false;
                    // Bit 1 allows exactly one retry of the colon-and-block part with the tail
                    // arguments dropped and `tailArguments` reset to its saved value.
                    if ((retryFlags & 1u) == 0u) {
                      retryFlags |= 1u;
                      cursor.c.Restore();
                      tailArguments = savedTailArguments;
                      continue;
                    }
                    // Both attempts at colon and Block failed, so the header match is abandoned
                    // and control moves to the decorators retry.
                    cursor.c.Rollback();
                    break;
                  }
                }

                // If decorators had matched, bit 2 is still clear: the whole header is retried
                // once from the restored position with `decorators` reset to its saved value.
                if ((retryFlags & 2u) == 0u) {
                  retryFlags |= 2u;
                  cursor.c.Restore();
                  decorators = savedDecorators;
                  continue;
                }
                // No retry remains: roll back, reset to the root index and report failure with
                // null.
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
              }
        }

        /// <summary>
        /// Matches an optional Async, `for`, StarTargets, `in`, an optional backslash token,
        /// StarExprs, a colon, a Block and an optional Else, then builds the node with CreateFor.
        /// `retryFlags` uses bit 4 for async, bit 2 for the backslash and bit 1 for else. Trace for
        /// `for x in y: pass`: Async fails, so bit 4 is set. `for`, `x` and `in` match, but `y` is
        /// not a backslash, so the first inner pass skips the body. The backslash retry restores
        /// and parses `y`, the colon and the Block. Else then fails, and its retry completes the
        /// loop with a null else clause.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyFor For(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              uint retryFlags = 0u;
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyAsync asyncResult = null;
              Snowflake.SnowConvert.Python.AST.PyAsync asyncModifier = null;
              Token forToken = null;
              Snowflake.SnowConvert.Python.AST.PyStarTargets targetsResult = null;
              Snowflake.SnowConvert.Python.AST.PyStarTargets targets = null;
              Token inToken = null;
              Token backslash = null;
              Snowflake.SnowConvert.Python.AST.PyStarExprs iterableResult = null;
              Snowflake.SnowConvert.Python.AST.PyStarExprs iterable = null;
              Token colon = null;
              Snowflake.SnowConvert.Python.AST.PyBlock blockResult = null;
              Snowflake.SnowConvert.Python.AST.PyBlock block = null;
              Snowflake.SnowConvert.Python.AST.PyElse elseResult = null;
              Snowflake.SnowConvert.Python.AST.PyElse elseClause = null;
              Snowflake.SnowConvert.Python.AST.PyElse savedElse = elseClause;
              Token savedBackslash = backslash;
              Snowflake.SnowConvert.Python.AST.PyAsync savedAsync = asyncModifier;
              Fragment<Token> ruleFragment;

              bool allocated = fragment.MλAlloc(ref cursor);
              if (allocated) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // Clears bit 4 before trying Async; a failed Async sets it again so no no-async
                // retry is attempted later.
                retryFlags &= 0xfffffffb;
                savedAsync = asyncModifier;
                cursor.c.Save();
                ruleFragment = cursor.c.CreateFragment();
                asyncResult = Async(in ruleFragment);
                if (MatcherOps.MλIsFail(asyncResult)) {
                  cursor.c.Rollback();
                  retryFlags |= 4u;
                  cursor.c.Restore();
                  asyncModifier = savedAsync;
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  asyncModifier = asyncResult;
                }
              }

              // As in ClassDef, a failed allocation enters the loop with the header treated as
              // matched and the else retry pending, so only the retry branches run.
              bool enterAtElseRetry = !allocated;
              while (true) {
                bool headerMatched = enterAtElseRetry;
                bool backslashFailed = false;
                if (!headerMatched && cursor.c.MoveNext()) {
                  if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._FOR, this, new RObjectType()))) {
                    this.MλFailed(cursor.c.Value);
                  } else {
                    this.MλMatched(cursor.c.Value);
                    forToken = cursor.c.Value;
                    cursor.c.Save();
                    ruleFragment = cursor.c.CreateFragment();
                    targetsResult = StarTargets(in ruleFragment);
                    if (MatcherOps.MλIsFail(targetsResult)) {
                      cursor.c.Rollback();
                    } else {
                      cursor.c.Sync();
                      cursor.c.Commit();
                      targets = targetsResult;
                      if (cursor.c.MoveNext()) {
                        if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._IN, this, new RObjectType()))) {
                          this.MλFailed(cursor.c.Value);
                        } else {
                          this.MλMatched(cursor.c.Value);
                          inToken = cursor.c.Value;
                          cursor.c.Save();
                          // A Save is made right after `in` so the backslash can be undone. If no
                          // token follows `in`, bit 2 is set and no backslash retry will happen.
                          if (!cursor.c.MoveNext()) {
                            retryFlags |= 2u;
                          } else {
                            retryFlags &= 0xfffffffd;
                            savedBackslash = backslash;
                            // A token that is not a backslash has already been consumed by
                            // MoveNext. `backslashFailed` makes the first inner pass skip the body
                            // so the retry can restore to just after `in` and read that token as
                            // part of StarExprs.
                            if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._BACKSLASH, this, new RObjectType()))) {
                              this.MλFailed(cursor.c.Value);
                              backslashFailed = true;
                            } else {
                              this.MλMatched(cursor.c.Value);
                              backslash = cursor.c.Value;
                            }
                          }
                          headerMatched = true;
                        }
                      }
                    }
                  }
                }

                if (headerMatched) {
                  while (true) {
                    // `elseFailed` is true on entry only via the failed-allocation path;
                    // `bodyFailed` carries over a backslash mismatch so the body is not parsed
                    // from the wrong position.
                    bool elseFailed = enterAtElseRetry;
                    bool bodyFailed = backslashFailed;
                    bool completed = false;
                    enterAtElseRetry = false;
                    backslashFailed = false;
                    // `bodyFailed` is set pessimistically and cleared only after StarExprs, the
                    // colon and Block all succeed.
                    if (!elseFailed && !bodyFailed) {
                      bodyFailed = true;
                      cursor.c.Save();
                      ruleFragment = cursor.c.CreateFragment();
                      iterableResult = StarExprs(in ruleFragment);
                      if (MatcherOps.MλIsFail(iterableResult)) {
                        cursor.c.Rollback();
                      } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        iterable = iterableResult;
                        if (cursor.c.MoveNext()) {
                          if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COLON, this, new RObjectType()))) {
                            this.MλFailed(cursor.c.Value);
                          } else {
                            this.MλMatched(cursor.c.Value);
                            colon = cursor.c.Value;
                            cursor.c.Save();
                            ruleFragment = cursor.c.CreateFragment();
                            blockResult = Block(in ruleFragment);
                            if (MatcherOps.MλIsFail(blockResult)) {
                              cursor.c.Rollback();
                            } else {
                              cursor.c.Sync();
                              cursor.c.Commit();
                              block = blockResult;
                              bodyFailed = false;
                            }
                          }
                        }
                      }
                      // The Else attempt is bracketed by two Saves like the other optional parts;
                      // its failure is handled by the else retry below rather than failing the
                      // loop.
                      if (!bodyFailed) {
                        cursor.c.Save();
                        retryFlags &= 0xfffffffe;
                        savedElse = elseClause;
                        cursor.c.Save();
                        ruleFragment = cursor.c.CreateFragment();
                        elseResult = Else(in ruleFragment);
                        if (MatcherOps.MλIsFail(elseResult)) {
                          cursor.c.Rollback();
                          elseFailed = true;
                        } else {
                          cursor.c.Sync();
                          cursor.c.Commit();
                          elseClause = elseResult;
                          completed = true;
                        }
                      }
                    }
                    // A failed Else is retried once by restoring and keeping the saved else
                    // clause, which itself completes the statement with no else part. A second
                    // failure rolls back instead.
                    if (elseFailed) {
                      if ((retryFlags & 1u) == 0u) {
                        retryFlags |= 1u;
                        cursor.c.Restore();
                        elseClause = savedElse;
                        completed = true;
                      } else {
                        cursor.c.Rollback();
                      }
                    }
                    if (completed) {
                      cursor.c.SyncParent();
                      // The eighth argument is always passed as null here.
                      return CreateFor(asyncModifier, forToken, targets, inToken, backslash, iterable, colon, null, block, elseClause);
                    }
                    // When the body failed and the backslash retry is still available, the cursor
                    // is restored to just after `in`. `backslash` is reset to its saved value, and
                    // the inner loop tries the body again.
                    if ((retryFlags & 2u) == 0u) {
                      cursor.c.Restore();
                      retryFlags |= 2u;
                      backslash = savedBackslash;
                      continue;
                    }
                    cursor.c.Rollback();
                    break;
                  }
                }

                // Last retry: if Async had matched, the whole statement is tried once more from
                // the restored position without it.
                if ((retryFlags & 4u) == 0u) {
                  retryFlags |= 4u;
                  cursor.c.Restore();
                  asyncModifier = savedAsync;
                  continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
              }
        }

        /// <summary>
        /// Matches `while`, a NamedExpr condition, a colon, a Block and an optional Else in one
        /// straight pass, with no loop. Bit 1 of `retryFlags` guards the single else retry. Any
        /// failure before the Else leaves `completed` false, so the rule resets to the root index
        /// and returns null. A failed Else is absorbed by restoring and returning the node with the
        /// saved, null else clause.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyWhile While(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              uint retryFlags = 0u;
              int rootIndex = 0;
              Token whileToken = null;
              Snowflake.SnowConvert.Python.AST.PyNamedExpr conditionResult = null;
              Snowflake.SnowConvert.Python.AST.PyNamedExpr condition = null;
              Token colon = null;
              Snowflake.SnowConvert.Python.AST.PyBlock blockResult = null;
              Snowflake.SnowConvert.Python.AST.PyBlock block = null;
              Snowflake.SnowConvert.Python.AST.PyElse elseResult = null;
              Snowflake.SnowConvert.Python.AST.PyElse elseClause = null;
              Snowflake.SnowConvert.Python.AST.PyElse savedElse = elseClause;
              Fragment<Token> ruleFragment;

              // `elseFailed` starts true and is cleared only once the cursor is allocated, so the
              // else-retry branch below is what runs when allocation fails.
              bool elseFailed = true;
              bool completed = false;
              if (fragment.MλAlloc(ref cursor)) {
                elseFailed = false;
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                  if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._WHILE, this, new RObjectType()))) {
                    this.MλFailed(cursor.c.Value);
                  } else {
                    this.MλMatched(cursor.c.Value);
                    whileToken = cursor.c.Value;
                    cursor.c.Save();
                    ruleFragment = cursor.c.CreateFragment();
                    conditionResult = NamedExpr(in ruleFragment);
                    if (MatcherOps.MλIsFail(conditionResult)) {
                      cursor.c.Rollback();
                    } else {
                      cursor.c.Sync();
                      cursor.c.Commit();
                      condition = conditionResult;
                      if (cursor.c.MoveNext()) {
                        if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COLON, this, new RObjectType()))) {
                          this.MλFailed(cursor.c.Value);
                        } else {
                          this.MλMatched(cursor.c.Value);
                          colon = cursor.c.Value;
                          cursor.c.Save();
                          ruleFragment = cursor.c.CreateFragment();
                          blockResult = Block(in ruleFragment);
                          if (MatcherOps.MλIsFail(blockResult)) {
                            cursor.c.Rollback();
                          } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            block = blockResult;
                            // As in For, two Saves precede Else: the outer one pairs with the
                            // later Restore, and the inner one brackets the sub-rule call.
                            cursor.c.Save();
                            retryFlags &= 0xfffffffe;
                            savedElse = elseClause;
                            cursor.c.Save();
                            ruleFragment = cursor.c.CreateFragment();
                            elseResult = Else(in ruleFragment);
                            if (MatcherOps.MλIsFail(elseResult)) {
                              cursor.c.Rollback();
                              elseFailed = true;
                            } else {
                              cursor.c.Sync();
                              cursor.c.Commit();
                              elseClause = elseResult;
                              completed = true;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
              // Bit 1 is always clear here because it was only cleared above, so a failed Else
              // always takes the restore branch and marks the statement complete.
              if (elseFailed) {
                if ((retryFlags & 1u) == 0u) {
                  retryFlags |= 1u;
                  cursor.c.Restore();
                  elseClause = savedElse;
                  completed = true;
                } else {
                  cursor.c.Rollback();
                }
              }
              // `completed` is true only when Else matched or its retry ran. A failure at `while`,
              // the condition, the colon or the Block reaches this reset.
              if (!completed) {
                cursor.c.Reset(rootIndex);
                return null;
              }
              cursor.c.SyncParent();
              return CreateWhile(whileToken, condition, colon, block, elseClause);
        }

        /// <summary>
        /// Entry wrapper for TestTPrimaryDotNameComma. It follows the same pattern as
        /// ParseClassDef: allocate over the whole token sequence, run the rule, and accept the
        /// result only if no token remains afterwards; otherwise reset to the root index and return
        /// null.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestTPrimaryDotNameComma ParseTestTPrimaryDotNameComma(System.Collections.Generic.IEnumerable<Token> tokens) {
              CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTestTPrimaryDotNameComma parsed = null;
              Snowflake.SnowConvert.Python.AST.PyTestTPrimaryDotNameComma result = null;
              if (AllocOps.MλAlloc(tokens, ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsed = TestTPrimaryDotNameComma(in fragment);
                if (MatcherOps.MλIsFail(parsed)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  result = parsed;
                  if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    return result;
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Entry wrapper for TestTPSDotNameLpar. A match that leaves trailing tokens is rejected,
        /// and the cursor is reset to the root index before returning null.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestTPSDotNameLpar ParseTestTPSDotNameLpar(System.Collections.Generic.IEnumerable<Token> tokens) {
              CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTestTPSDotNameLpar parsed = null;
              Snowflake.SnowConvert.Python.AST.PyTestTPSDotNameLpar result = null;
              if (AllocOps.MλAlloc(tokens, ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsed = TestTPSDotNameLpar(in fragment);
                if (MatcherOps.MλIsFail(parsed)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  result = parsed;
                  if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    return result;
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Matches TPrimaryDotName followed immediately by a comma token. The result is built from
        /// both with CreateTestTPrimaryDotName. If the sub-rule fails, the next token is missing,
        /// or that token is not a comma, control falls to the reset and the rule returns null.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestTPrimaryDotNameComma TestTPrimaryDotNameComma(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName primaryResult = null;
              Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName primary = null;
              Token comma = null;
              if (fragment.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> ruleFragment = cursor.c.CreateFragment();
                primaryResult = TPrimaryDotName(in ruleFragment);
                if (MatcherOps.MλIsFail(primaryResult)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  primary = primaryResult;
                  if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._COMMA, this, new RObjectType()))) {
                      this.MλFailed(cursor.c.Value);
                    } else {
                      this.MλMatched(cursor.c.Value);
                      comma = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateTestTPrimaryDotName(primary, comma);
                    }
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Matches TPSDotName followed immediately by a left-parenthesis token. When both match,
        /// the rule calls SyncParent and builds the node; every other outcome resets to the root
        /// index and returns null.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestTPSDotNameLpar TestTPSDotNameLpar(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTPSDotName dotNameResult = null;
              Snowflake.SnowConvert.Python.AST.PyTPSDotName dotName = null;
              Token leftParen = null;
              if (fragment.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> ruleFragment = cursor.c.CreateFragment();
                dotNameResult = TPSDotName(in ruleFragment);
                if (MatcherOps.MλIsFail(dotNameResult)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  dotName = dotNameResult;
                  if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._LPAR, this, new RObjectType()))) {
                      this.MλFailed(cursor.c.Value);
                    } else {
                      this.MλMatched(cursor.c.Value);
                      leftParen = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateTestTPSDotNameLpar(dotName, leftParen);
                    }
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Entry wrapper for TestDelStatSemiColon. The rule must match and consume every token,
        /// since a successful match with a remaining token still returns null.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestDelStatSemiColon ParseTestDelStatSemiColon(System.Collections.Generic.IEnumerable<Token> tokens) {
              CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTestDelStatSemiColon parsed = null;
              Snowflake.SnowConvert.Python.AST.PyTestDelStatSemiColon result = null;
              if (AllocOps.MλAlloc(tokens, ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsed = TestDelStatSemiColon(in fragment);
                if (MatcherOps.MλIsFail(parsed)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  result = parsed;
                  if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    return result;
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Matches DelStat followed immediately by a semicolon token, with no optional parts and
        /// therefore no retry flags. A DelStat failure rolls back, and a missing or wrong next
        /// token is reported through MλFailed before the reset.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestDelStatSemiColon TestDelStatSemiColon(in Fragment<Token> fragment) {
              CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyDelStat delStatResult = null;
              Snowflake.SnowConvert.Python.AST.PyDelStat delStat = null;
              Token semicolon = null;
              if (fragment.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> ruleFragment = cursor.c.CreateFragment();
                delStatResult = DelStat(in ruleFragment);
                if (MatcherOps.MλIsFail(delStatResult)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  delStat = delStatResult;
                  if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value != null) && cursor.c.Value.MλMatch(Tokens._SEMICOLON, this, new RObjectType()))) {
                      this.MλFailed(cursor.c.Value);
                    } else {
                      this.MλMatched(cursor.c.Value);
                      semicolon = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateTestDelStatSemiColon(delStat, semicolon);
                    }
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }

        /// <summary>
        /// Entry wrapper for TestDelStatNewLine. It uses the same allocate, parse, and
        /// check-for-end sequence as the other Parse methods, returning null after Reset when the
        /// rule fails or tokens remain.
        /// </summary>
        private Snowflake.SnowConvert.Python.AST.PyTestDelStatNewLine ParseTestDelStatNewLine(System.Collections.Generic.IEnumerable<Token> tokens) {
              CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
              int rootIndex = 0;
              Snowflake.SnowConvert.Python.AST.PyTestDelStatNewLine parsed = null;
              Snowflake.SnowConvert.Python.AST.PyTestDelStatNewLine result = null;
              if (AllocOps.MλAlloc(tokens, ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                parsed = TestDelStatNewLine(in fragment);
                if (MatcherOps.MλIsFail(parsed)) {
                  cursor.c.Rollback();
                } else {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  result = parsed;
                  if (!cursor.c.MoveNext()) {
                    cursor.c.SyncParent();
                    return result;
                  }
                }
              }
              cursor.c.Reset(rootIndex);
              return null;
        }
    }
}
