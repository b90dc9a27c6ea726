using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;

using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
  public partial class PythonParser : Zenletia.Common.Tools.Parser.BaseParser<PySource>
  {
    /// <summary>
    /// Public entry point. It succeeds only if LambdaParam consumes the whole token sequence.
    /// Leftover tokens, an empty or unallocatable input, or a failed match all return default and
    /// reset the cursor root.
    /// </summary>
    public PyLambdaParam ParseLambdaParam( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParam( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            // MoveNext returning true means tokens remain after the match. That counts as failure,
            // not a partial parse.
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      // Reached on every failure. Resetting to the root saved at entry undoes any consumption.
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Matches an optional BackSlash, a Name and then an optional BackSlash. Each optional part is
    /// first tried present, then absent, through the _tries bit flags.
    /// </summary>
    PyLambdaParam LambdaParam(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      UInt32 _tries = 0;
      var _prevRoot = 0;
      Zenletia.Parsers.Coco.Token _r0_arg = null;
      PyName _r1_name = null;
      Zenletia.Parsers.Coco.Token _r1_arg = null;
      // Snapshots of the optional captures. A retry puts these back so that a token captured on a
      // failed path does not leak into the result.
      Zenletia.Parsers.Coco.Token _r0_saved = _r0_arg;
      Zenletia.Parsers.Coco.Token _r1_saved = _r1_arg;
      if( !s.MλAlloc( ref _cursor ) ) {
        // With no cursor, control jumps into the retry chain. Both _tries bits are still 0 at this
        // point, so each retry runs once before the method fails.
        goto _retry_r1;
      }
      _prevRoot = _cursor.c.RootIndex;
      _cursor.c.Save();
      // Clears bit 2 of _tries, the flag for "the leading BackSlash has already been retried as
      // absent". Bit 1 is left alone here and cleared before the trailing BackSlash.
      _tries &= 4294967293U;
      _r0_saved = _r0_arg;
      _cursor.c.Save();
      {
        var _r0 = BackSlash( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
          _cursor.c.Rollback();
          goto _retry_r0;
        }
        _cursor.c.Sync();
        _cursor.c.Commit();
        _r0_arg = _r0;
      }

    _parse_name:
      _cursor.c.Save();
      {
        var _r1 = Name( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r1 ) ) {
          _cursor.c.Rollback();
          goto _retry_r0;
        }
        _cursor.c.Sync();
        _cursor.c.Commit();
        _r1_name = _r1;
      }

      _cursor.c.Save();
      _tries &= 4294967294U;
      _r1_saved = _r1_arg;
      _cursor.c.Save();
      {
        var _r2 = BackSlash( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r2 ) ) {
          _cursor.c.Rollback();
        } else {
          _cursor.c.Sync();
          _cursor.c.Commit();
          _r1_arg = _r2;
          goto _commit0;
        }
      }

    // Second reading of the trailing optional BackSlash: restore the cursor to before it and
    // accept the parameter without it. Bit 1 keeps this from happening twice for the same start
    // position.
    _retry_r1:
      if( ( _tries & 1 ) == 0 ) {
        _tries |= 1;
        _cursor.c.Restore();
        _r1_arg = _r1_saved;
        goto _commit0;
      }
      _cursor.c.Rollback();
    // Second reading of the leading optional BackSlash: restore, drop any captured token and parse
    // the name again from the earlier position. Bit 2 stops a loop. If both readings are used up,
    // the whole rule fails and the root is reset.
    _retry_r0:
      if( ( _tries & 2 ) == 0 ) {
        _tries |= 2;
        _cursor.c.Restore();
        _r0_arg = _r0_saved;
        // Jumps back to the name with the leading BackSlash left out. A trailing-BackSlash failure
        // after this returns here only if bit 2 is still clear.
        goto _parse_name;
      }
      _cursor.c.Rollback();
      _cursor.c.Reset( _prevRoot );
      return default;

    // Every successful path ends here. SyncParent pushes the consumed position back to the
    // caller's cursor before the node is built.
    _commit0:
      _cursor.c.SyncParent();
      // _r0_arg and _r1_arg are null when the matching BackSlash was taken as absent.
      return ( CreateLambdaParam( _r0_arg, _r1_name, _r1_arg ) );
    }
    public PyLambdaParamMaybeDefault ParseLambdaParamMaybeDefault( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParamMaybeDefault( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Matches a LambdaParam, an optional Default and an optional Comma. A missing LambdaParam
    /// fails at once. The Default and Comma each get one retry as absent.
    /// </summary>
    PyLambdaParamMaybeDefault LambdaParamMaybeDefault(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      UInt32 _tries = 0;
      var _prevRoot = 0;
      PyLambdaParam _r0_param = null;
      PyDefault _r1_default = null;
      PyComma _r2_comma = null;
      PyDefault _r1_saved = _r1_default;
      PyComma _r2_saved = _r2_comma;
      if( !s.MλAlloc( ref _cursor ) ) {
        // With no cursor, control jumps to the comma retry. The flags are still 0, so it falls
        // through to the default retry before failing.
        goto _retry_r2;
      }
      _prevRoot = _cursor.c.RootIndex;
      _cursor.c.Save();
      {
        var _r0 = LambdaParam( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
          _cursor.c.Rollback();
          goto _fail;
        }
        _cursor.c.Sync();
        _cursor.c.Commit();
        _r0_param = _r0;
      }

      _cursor.c.Save();
      // Clears bit 2, which guards the retry of the optional Default. The optional Comma uses bit
      // 1, cleared before it is parsed.
      _tries &= 4294967293U;
      _r1_saved = _r1_default;
      _cursor.c.Save();
      {
        var _r1 = Default( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r1 ) ) {
          _cursor.c.Rollback();
          goto _retry_r1;
        }
        _cursor.c.Sync();
        _cursor.c.Commit();
        _r1_default = _r1;
      }

    // Reached either after a Default matched or after the retry without a Default. The comma's own
    // flag is reset each time, so it is tried again under the new reading.
    _parse_comma:
      _cursor.c.Save();
      _tries &= 4294967294U;
      _r2_saved = _r2_comma;
      _cursor.c.Save();
      {
        var _r2 = Comma( _cursor.c.CreateFragment() );
        if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r2 ) ) {
          _cursor.c.Rollback();
        } else {
          _cursor.c.Sync();
          _cursor.c.Commit();
          _r2_comma = _r2;
          goto _commit0;
        }
      }

    _retry_r2:
      if( ( _tries & 1 ) == 0 ) {
        _tries |= 1;
        _cursor.c.Restore();
        _r2_comma = _r2_saved;
        goto _commit0;
      }
      _cursor.c.Rollback();
    // Retries with no Default and restores the saved Default value, then parses the comma again.
    // Bit 2 stops a second pass.
    _retry_r1:
      if( ( _tries & 2 ) == 0 ) {
        _tries |= 2;
        _cursor.c.Restore();
        _r1_default = _r1_saved;
        goto _parse_comma;
      }
      _cursor.c.Rollback();
    _fail:
      _cursor.c.Reset( _prevRoot );
      return default;

    _commit0:
      _cursor.c.SyncParent();
      // _r1_default and _r2_comma are null for whichever optional part was skipped.
      return ( CreateLambdaParamMaybeDefault( _r0_param, _r1_default, _r2_comma ) );
    }
    public PyLambdaParamWithDefault ParseLambdaParamWithDefault( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParamWithDefault( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Matches a LambdaParam, a required Default and an optional trailing Comma. Only the comma has
    /// a fallback: if it is not matched, the param is accepted without it.
    /// </summary>
    PyLambdaParamWithDefault LambdaParamWithDefault(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      UInt32 _tries = 0;
      var _prevRoot = 0;
      PyLambdaParam _r0_param = null;
      PyDefault _r1_default = null;
      PyComma _r2_comma = null;
      PyComma _r2_saved = _r2_comma;
      if( s.MλAlloc( ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParam( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
            goto _fail;
          }
          _cursor.c.Sync();
          _cursor.c.Commit();
          _r0_param = _r0;
        }

        _cursor.c.Save();
        {
          var _r1 = Default( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r1 ) ) {
            _cursor.c.Rollback();
            goto _fail;
          }
          _cursor.c.Sync();
          _cursor.c.Commit();
          _r1_default = _r1;
        }

        _cursor.c.Save();
        _tries &= 4294967294U;
        _r2_saved = _r2_comma;
        _cursor.c.Save();
        {
          var _r2 = Comma( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r2 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            _r2_comma = _r2;
            goto _commit0;
          }
        }
      }
      // Reached when the Comma does not match, or when the cursor cannot be allocated. In both
      // cases bit 1 is still clear, so the first arrival restores and commits without a comma.
      if( ( _tries & 1 ) == 0 ) {
        _tries |= 1;
        _cursor.c.Restore();
        _r2_comma = _r2_saved;
        goto _commit0;
      }
      _cursor.c.Rollback();
    _fail:
      _cursor.c.Reset( _prevRoot );
      return default;

    _commit0:
      _cursor.c.SyncParent();
      return ( CreateLambdaParamWithDefault( _r0_param, _r1_default, _r2_comma ) );
    }
    public PyLambdaParamNoDefault ParseLambdaParamNoDefault( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParamNoDefault( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Matches a LambdaParam with no default value, optionally followed by a Comma.
    /// </summary>
    PyLambdaParamNoDefault LambdaParamNoDefault(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      UInt32 _tries = 0;
      var _prevRoot = 0;
      PyLambdaParam _r0_param = null;
      PyComma _r1_comma = null;
      PyComma _r1_saved = _r1_comma;
      if( s.MλAlloc( ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaParam( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
            goto _fail;
          }
          _cursor.c.Sync();
          _cursor.c.Commit();
          _r0_param = _r0;
        }

        // After the parameter, StopIfMatchToken with token kind 60 must not return null, or the
        // rule fails before the comma is considered.
        if( StopIfMatchToken( ref _cursor.c, 60 ) is null ) {
          goto _fail;
        }
        _cursor.c.Save();
        _tries &= 4294967294U;
        _r1_saved = _r1_comma;
        _cursor.c.Save();
        {
          var _r1 = Comma( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r1 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            _r1_comma = _r1;
            goto _commit0;
          }
        }
      }
      // The comma is optional. Its absence is retried once via bit 1, and the parameter is
      // committed alone.
      if( ( _tries & 1 ) == 0 ) {
        _tries |= 1;
        _cursor.c.Restore();
        _r1_comma = _r1_saved;
        goto _commit0;
      }
      _cursor.c.Rollback();
    _fail:
      _cursor.c.Reset( _prevRoot );
      return default;

    _commit0:
      _cursor.c.SyncParent();
      return ( CreateLambdaParamNoDefault( _r0_param, _r1_comma ) );
    }
    public PyLambdaKwds ParseLambdaKwds( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaKwds( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Matches a DOUBLE_STAR token followed by a LambdaParamNoDefault. The star token is kept and
    /// passed to CreateLambdaKwds together with the parameter.
    /// </summary>
    PyLambdaKwds LambdaKwds(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( s.MλAlloc( ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        // At least one token is needed. An empty fragment falls through to the reset and returns
        // default.
        if( _cursor.c.MoveNext() ) {
          // A null token value counts as a mismatch and is reported through MλFailed, like any
          // other wrong token.
          var _matched = _cursor.c.Value is not null
            && _cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>( Tokens._DOUBLE_STAR, this, default );
          if( !_matched ) {
            MλFailed( _cursor.c.Value );
          } else {
            MλMatched( _cursor.c.Value );
            Zenletia.Parsers.Coco.Token _r0_arg = _cursor.c.Value;
            _cursor.c.Save();
            {
              // If the parameter after the DOUBLE_STAR fails, the method does not try another
              // reading; it resets the root and returns default.
              var _r1 = LambdaParamNoDefault( _cursor.c.CreateFragment() );
              if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r1 ) ) {
                _cursor.c.Rollback();
              } else {
                _cursor.c.Sync();
                _cursor.c.Commit();
                _cursor.c.SyncParent();
                return ( CreateLambdaKwds( _r0_arg, _r1 ) );
              }
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    public PyLambdaStarEtcKwds ParseLambdaStarEtcKwds( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaStarEtcKwds( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Wraps LambdaKwds. It succeeds only when LambdaKwds matches, and it has no other alternative
    /// here.
    /// </summary>
    PyLambdaStarEtcKwds LambdaStarEtcKwds(
      in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( s.MλAlloc( ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaKwds( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            _cursor.c.SyncParent();
            return ( CreateLambdaStarEtcKwds( _r0 ) );
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }
    /// <summary>
    /// Public entry point for LambdaStarEtcStarComma. Like the other Parse methods, it needs the
    /// match to consume all of the input.
    /// </summary>
    public PyLambdaStarEtcStarComma ParseLambdaStarEtcStarComma( IEnumerable<Zenletia.Parsers.Coco.Token> s )
    {
      Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> _cursor = default;
      var _prevRoot = 0;
      if( Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc( s, ref _cursor ) ) {
        _prevRoot = _cursor.c.RootIndex;
        _cursor.c.Save();
        {
          var _r0 = LambdaStarEtcStarComma( _cursor.c.CreateFragment() );
          if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( _r0 ) ) {
            _cursor.c.Rollback();
          } else {
            _cursor.c.Sync();
            _cursor.c.Commit();
            if( !_cursor.c.MoveNext() ) {
              _cursor.c.SyncParent();
              return ( _r0 );
            }
          }
        }
      }
      _cursor.c.Reset( _prevRoot );
      return default;
    }

  }
}
