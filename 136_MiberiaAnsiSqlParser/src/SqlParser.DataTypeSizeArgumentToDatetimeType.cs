/*
 * Parses the pieces of SQL data types that run from a size argument to a date-time type: numeric
 * or MAX size arguments, character-varying and large-object types, national character types,
 * DOUBLE PRECISION and date-time wrappers. Each production allocates a cursor over its token
 * fragment with MλAlloc, records the root index in _IC, and reads tokens with MoveNext, reporting
 * each keyword test through MλMatched or MλFailed. A nested production gets a child fragment from
 * CreateFragment and is judged by MλIsFail. Each successful path ends in SyncParent before a
 * Create* factory builds the AST node. When no alternative matches, the cursor is reset to _IC and
 * default is returned, so callers can try another production from the same position.
 */
namespace Miberia.AnsiSql.Parser {
	
	
	/// <summary>
	/// SQL grammar parser.
	/// </summary>
	public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser {
		
		#region Production Methodss
		
		/// <summary>
		/// Reads a size argument as a numeric literal or the MAX keyword, trying the literal first.
		/// For input 10 the LiteralNumeric branch commits and wraps the literal with
		/// CreateLiteralPrecisionArgument. For MAX that branch fails, the cursor is reset to _IC,
		/// and the second option matches the keyword token itself. The method returns default when
		/// neither option fits.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataTypeSizeArgument DataTypeSizeArgument(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			int _IC;
			_IC = 0;
			Miberia.AnsiSql.AST.SqlLiteral literal;
			
			// Option #0 - 'LiteralNumeric'
			if (s.MλAlloc(ref _c)) {
				// Binding Local State
				_IC = _c.RootIndex;
				// Saving before the nested call gives Rollback a position to return to if
				// LiteralNumeric fails.
				_c.Save();
				
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> literalFragment;
				literalFragment = _c.CreateFragment();
				literal = LiteralNumeric(in literalFragment);
				
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal)) {
					_c.Rollback();
				}
				else {
					// 'Commit'
					_c.Sync();
					// The Sync, Commit, SyncParent sequence accepts the literal's tokens before
					// the node is created. The MAX branch below only calls SyncParent, because it
					// made no save and no nested call.
					_c.Commit();
					_c.SyncParent();
					return CreateLiteralPrecisionArgument(literal);
				}
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			
			// Option #1 - 'MAX'
			if (s.MλAlloc(ref _c)) {
				// _IC is captured again for this allocation, so a failed MAX test resets to this
				// option's root.
				_IC = _c.RootIndex;
				
				if (_c.MoveNext()) {
					// Input parameter MAX
					if (_c.Value?.MλMatch(Tokens._MAX, this) != true) {
						MλFailed(_c.Value);
					}
					else {
						MλMatched(_c.Value);
						
						Zenletia.Parsers.Coco.Token max = _c.Value;
						_c.SyncParent();
						return CreateMaxPrecisionArgument(max);
					}
				}
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Matches a single numeric token. The current token is tested as INTCON, and only if that
		/// fails is the same token, without advancing, tested as REALCON. With input 3.5, INTCON
		/// fails, tryReal is set, REALCON matches, and CreateLiteral receives that token. A token
		/// matching neither is rolled back, and the method returns default.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlLiteral LiteralNumeric(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			int _IC;
			_IC = 0;
			bool matched = false;
			bool tryReal = false;
			
			if (s.MλAlloc(ref _c)) {
				_IC = _c.RootIndex;
				if (_c.MoveNext()) {
					// Binding Local State
					_c.Save();

					// Input parameter INTCON
					if (_c.Value?.MλMatch(Tokens._INTCON, this) != true) {
						MλFailed(_c.Value);
						// Setting tryReal instead of returning lets the REALCON test below reuse
						// the token already read.
						tryReal = true;
					}
					else {
						MλMatched(_c.Value);
						matched = true;
					}
				}
			}
			else {
				_c.Restore();
				tryReal = true;
			}
			
			if (tryReal) {
				// Input parameter REALCON
				if (_c.Value?.MλMatch(Tokens._REALCON, this) != true) {
					MλFailed(_c.Value);
					// Rolling State Back
					_c.Rollback();
				}
				else {
					MλMatched(_c.Value);
					matched = true;
				}
			}
			
			// matched becomes true only after one of the two token tests succeeds, so the literal
			// is built from the token that matched.
			if (matched) {
				Zenletia.Parsers.Coco.Token literal = _c.Value;
				_c.SyncParent();
				return CreateLiteral(literal);
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Parses a character-like keyword followed by VARYING and an optional size, such as
		/// CHARACTER VARYING (20) or NCHAR VARYING. CHARACTER is tested first. The loop then tries
		/// CHAR, NCHAR and BINARY, each guarded by its own bit in _A, so no keyword is tried twice
		/// and the loop makes at most four passes. Whichever keyword matched is passed as
		/// t_character to CreateCharacterVaryingType.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataType VaryingType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			uint _A;
			_A = 0u; // Don't follow unexplored options
			int _IC;
			_IC = 0;
			Zenletia.Parsers.Coco.Token t_character = null;
			
			Zenletia.Parsers.Coco.Token t_varying = null;
			
			Miberia.AnsiSql.AST.SqlDataTypeSize size;
			
			if (!s.MλAlloc(ref _c)) {
				_c.Restore();
				_c.SyncParent();
				return CreateCharacterVaryingType(t_character, t_varying, null);
			}
			
			_IC = _c.RootIndex;
			if (_c.MoveNext()) {
				// Binding Local State
				_c.Save();
				
				bool matched;
				
				// Input parameter CHARACTER
				if (_c.Value?.MλMatch(Tokens._CHARACTER, this) != true) {
					MλFailed(_c.Value);
					matched = false;
				}
				else {
					MλMatched(_c.Value);
					matched = true;
				}
				
				// Trace for NCHAR VARYING: CHARACTER fails, so the first pass tests CHAR (bit 2)
				// and then NCHAR (bit 4), which matches. The second pass starts with matched true,
				// stores NCHAR in t_character and reads VARYING after it.
				while (true) {
					if (matched) {
						t_character = _c.Value;
						
						// Searching for the next input
						if (_c.MoveNext()) {
							// Input parameter VARYING
							if (_c.Value?.MλMatch(Tokens._VARYING, this) != true) {
								MλFailed(_c.Value);
							}
							else {
								MλMatched(_c.Value);
								t_varying = _c.Value;
								// The second Save pairs with the Rollback or Commit around
								// DataTypeSize. That leaves this first one for the Restore used
								// when no size is produced.
								_c.Save();
								
								// Another object flow - save for possible backtrack
								_c.Save();
								
								Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> sizeFragment;
								sizeFragment = _c.CreateFragment();
								size = DataTypeSize(in sizeFragment);
								
								if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(size)) {
									_c.Rollback();
								}
								else {
									// 'Commit'
									_c.Sync();
									_c.Commit();
									// A null size that is not a failure falls through to the same
									// null-size result as a failed parse, which is what makes the
									// size optional.
									if (size != null) {
										_c.SyncParent();
										return CreateCharacterVaryingType(t_character, t_varying, size);
									}
								}
								
								// The size is optional
								_c.Restore();
								_c.SyncParent();
								return CreateCharacterVaryingType(t_character, t_varying, null);
							}
						}
						
						// Restoring Local State
						_c.Restore();
					}
					
					// Clearing matched after a keyword that was not followed by VARYING lets the
					// untried keywords below be tested.
					matched = false;
					
					if (!matched && (_A & 2u) == 0) {
						_A |= 2u;
						
						// Input parameter CHAR
						if (_c.Value?.MλMatch(Tokens._CHAR, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					if (!matched && (_A & 4u) == 0) {
						_A |= 4u;
						
						// Input parameter NCHAR
						if (_c.Value?.MλMatch(Tokens._NCHAR, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					if (!matched && (_A & 8u) == 0) {
						_A |= 8u;
						
						// Input parameter BINARY
						if (_c.Value?.MλMatch(Tokens._BINARY, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					// No untried keyword matched, so the loop ends and the position saved before
					// CHARACTER is rolled back.
					if (!matched) {
						break;
					}
				}
				
				// Rolling State Back
				_c.Rollback();
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Tries two forms in order. The first is NATIONAL CHARACTER LARGE OBJECT with an optional
		/// size, built by CreateNationalCharacterLargeObjectType. The second, after resetting to
		/// _IC, is one of CHARACTER, CHAR, BINARY or NCHAR followed by LARGE OBJECT and an optional
		/// size, built by CreateCharacterLargeObjectType. For BINARY LARGE OBJECT, NATIONAL fails
		/// at once, and the second form reaches BINARY after CHARACTER and CHAR fail.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataType LargeObjectType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			uint _A;
			_A = 0u; // Don't follow unexplored options
			int _IC;
			_IC = 0;
			Zenletia.Parsers.Coco.Token t_national = null;
			
			Zenletia.Parsers.Coco.Token t_character = null;
			
			Zenletia.Parsers.Coco.Token t_large = null;
			
			Zenletia.Parsers.Coco.Token t_object = null;
			
			Miberia.AnsiSql.AST.SqlDataTypeSize size;
			
			// sizeFragment is declared once here and reused by both forms for their size parse.
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> sizeFragment;
			
			if (!s.MλAlloc(ref _c)) {
				_c.Restore();
				_c.SyncParent();
				return CreateNationalCharacterLargeObjectType(t_national, t_character, t_large, t_object, null);
			}
			
			_IC = _c.RootIndex;
			if (_c.MoveNext()) {
				// Input parameter NATIONAL
				if (_c.Value?.MλMatch(Tokens._NATIONAL, this) != true) {
					MλFailed(_c.Value);
				}
				else {
					MλMatched(_c.Value);
					t_national = _c.Value;
					
					// Searching for the next input
					if (_c.MoveNext()) {
						// Input parameter CHARACTER
						if (_c.Value?.MλMatch(Tokens._CHARACTER, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							t_character = _c.Value;
							
							// Searching for the next input
							if (_c.MoveNext()) {
								// Input parameter LARGE
								if (_c.Value?.MλMatch(Tokens._LARGE, this) != true) {
									MλFailed(_c.Value);
								}
								else {
									MλMatched(_c.Value);
									t_large = _c.Value;
									
									// Searching for the next input
									if (_c.MoveNext()) {
										// Input parameter OBJECT
										if (_c.Value?.MλMatch(Tokens._OBJECT, this) != true) {
											MλFailed(_c.Value);
										}
										else {
											MλMatched(_c.Value);
											t_object = _c.Value;
											_c.Save();
											
											// Another object flow - save for possible backtrack
											_c.Save();
											
											sizeFragment = _c.CreateFragment();
											size = DataTypeSize(in sizeFragment);
											
											if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(size)) {
												_c.Rollback();
											}
											else {
												// 'Commit'
												_c.Sync();
												_c.Commit();
												if (size != null) {
													_c.SyncParent();
													return CreateNationalCharacterLargeObjectType(t_national, t_character, t_large, t_object, size);
												}
											}
											
											// The size is optional
											_c.Restore();
											_c.SyncParent();
											return CreateNationalCharacterLargeObjectType(t_national, t_character, t_large, t_object, null);
										}
									}
								}
							}
						}
					}
				}
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			
			// The second form uses its own token variables, so it never sees tokens recorded by a
			// NATIONAL attempt that broke off partway.
			Zenletia.Parsers.Coco.Token t_character_ = null;
			
			Zenletia.Parsers.Coco.Token t_large_ = null;
			
			Zenletia.Parsers.Coco.Token t_object_ = null;
			
			Miberia.AnsiSql.AST.SqlDataTypeSize size_;
			
			if (!s.MλAlloc(ref _c)) {
				_c.Restore();
				_c.SyncParent();
				return CreateCharacterLargeObjectType(t_character_, t_large_, t_object_, null);
			}
			
			_IC = _c.RootIndex;
			if (_c.MoveNext()) {
				// Binding Local State
				_c.Save();
				
				bool matched;
				
				// Input parameter CHARACTER
				if (_c.Value?.MλMatch(Tokens._CHARACTER, this) != true) {
					MλFailed(_c.Value);
					matched = false;
				}
				else {
					MλMatched(_c.Value);
					matched = true;
				}
				
				while (true) {
					if (matched) {
						t_character_ = _c.Value;
						
						// Searching for the next input
						if (_c.MoveNext()) {
							// Input parameter LARGE
							if (_c.Value?.MλMatch(Tokens._LARGE, this) != true) {
								MλFailed(_c.Value);
							}
							else {
								MλMatched(_c.Value);
								t_large_ = _c.Value;
								
								// Searching for the next input
								if (_c.MoveNext()) {
									// Input parameter OBJECT
									if (_c.Value?.MλMatch(Tokens._OBJECT, this) != true) {
										MλFailed(_c.Value);
									}
									else {
										MλMatched(_c.Value);
										t_object_ = _c.Value;
										_c.Save();
										
										// Another object flow - save for possible backtrack
										_c.Save();
										
										sizeFragment = _c.CreateFragment();
										size_ = DataTypeSize(in sizeFragment);
										
										if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(size_)) {
											_c.Rollback();
										}
										else {
											// 'Commit'
											_c.Sync();
											_c.Commit();
											if (size_ != null) {
												_c.SyncParent();
												return CreateCharacterLargeObjectType(t_character_, t_large_, t_object_, size_);
											}
										}
										
										// The size is optional
										_c.Restore();
										_c.SyncParent();
										return CreateCharacterLargeObjectType(t_character_, t_large_, t_object_, null);
									}
								}
							}
						}
						
						// Restoring Local State
						_c.Restore();
					}
					
					matched = false;
					
					// These bits start at 4 rather than 2. Only their distinctness within _A
					// matters, because each bit guards exactly one keyword.
					if (!matched && (_A & 4u) == 0) {
						_A |= 4u;
						
						// Input parameter CHAR
						if (_c.Value?.MλMatch(Tokens._CHAR, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					if (!matched && (_A & 8u) == 0) {
						_A |= 8u;
						
						// Input parameter BINARY
						if (_c.Value?.MλMatch(Tokens._BINARY, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					if (!matched && (_A & 16u) == 0) {
						_A |= 16u;
						
						// Input parameter NCHAR
						if (_c.Value?.MλMatch(Tokens._NCHAR, this) != true) {
							MλFailed(_c.Value);
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
					}
					
					if (!matched) {
						break;
					}
				}
				
				// Rolling State Back
				_c.Rollback();
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Parses NATIONAL followed by CHARACTER or CHAR, an optional VARYING and an optional size.
		/// For example, NATIONAL CHAR VARYING (30) yields t_varying and a size, while NATIONAL
		/// CHARACTER yields null for both. Unlike VaryingType, the two keywords are tested directly
		/// on one token without a loop or an _A mask.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataType NationalCharacterType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			int _IC;
			_IC = 0;
			Zenletia.Parsers.Coco.Token t_national = null;
			
			Zenletia.Parsers.Coco.Token t_character = null;
			
			Zenletia.Parsers.Coco.Token t_varying = null;
			
			Miberia.AnsiSql.AST.SqlDataTypeSize size;
			
			if (!s.MλAlloc(ref _c)) {
				_c.Restore();
				_c.SyncParent();
				return CreateNationalCharCharacterType(t_national, t_character, t_varying, null);
			}
			
			_IC = _c.RootIndex;
			if (_c.MoveNext()) {
				// Input parameter NATIONAL
				if (_c.Value?.MλMatch(Tokens._NATIONAL, this) != true) {
					MλFailed(_c.Value);
				}
				else {
					MλMatched(_c.Value);
					t_national = _c.Value;
					
					// Searching for the next input
					if (_c.MoveNext()) {
						// Binding Local State
						_c.Save();
						
						bool matched;
						
						// Input parameter CHARACTER
						if (_c.Value?.MλMatch(Tokens._CHARACTER, this) != true) {
							MλFailed(_c.Value);
							matched = false;
							
							// Input parameter CHAR
							if (_c.Value?.MλMatch(Tokens._CHAR, this) != true) {
								MλFailed(_c.Value);
							}
							else {
								MλMatched(_c.Value);
								matched = true;
							}
						}
						else {
							MλMatched(_c.Value);
							matched = true;
						}
						
						if (matched) {
							t_character = _c.Value;
							
							// VARYING is optional
							_c.Save();
							if (_c.MoveNext()) {
								// Input parameter VARYING
								if (_c.Value?.MλMatch(Tokens._VARYING, this) != true) {
									MλFailed(_c.Value);
									_c.Restore();
								}
								else {
									MλMatched(_c.Value);
									t_varying = _c.Value;
								}
							}
							
							// Two saves are pushed again here: one for the Rollback or Commit
							// around DataTypeSize, one for the Restore on the null-size path.
							_c.Save();
							
							// Another object flow - save for possible backtrack
							_c.Save();
							
							Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> sizeFragment;
							sizeFragment = _c.CreateFragment();
							size = DataTypeSize(in sizeFragment);
							
							if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(size)) {
								_c.Rollback();
							}
							else {
								// 'Commit'
								_c.Sync();
								_c.Commit();
								if (size != null) {
									_c.SyncParent();
									return CreateNationalCharCharacterType(t_national, t_character, t_varying, size);
								}
							}
							
							// The size is optional
							_c.Restore();
							_c.SyncParent();
							return CreateNationalCharCharacterType(t_national, t_character, t_varying, null);
						}
						
						// Rolling State Back
						_c.Rollback();
					}
				}
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Matches the two-keyword sequence DOUBLE PRECISION and passes both tokens to
		/// CreateDoublePrecisionType. DOUBLE alone, a different second keyword, or no second token
		/// falls through to the reset and returns default.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDataType DoublePrecisionType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			int _IC;
			_IC = 0;
			Zenletia.Parsers.Coco.Token double_value;
			
			Zenletia.Parsers.Coco.Token t_precision;
			
			if (s.MλAlloc(ref _c)) {
				// Marking expected read
				_IC = _c.RootIndex;
				if (_c.MoveNext()) {
					// Input parameter DOUBLE
					if (_c.Value?.MλMatch(Tokens._DOUBLE, this) != true) {
						MλFailed(_c.Value);
					}
					else {
						MλMatched(_c.Value);
						
						double_value = _c.Value;
						
						// Searching for the next input
						if (_c.MoveNext()) {
							// Input parameter PRECISION
							if (_c.Value?.MλMatch(Tokens._PRECISION, this) != true) {
								MλFailed(_c.Value);
							}
							else {
								MλMatched(_c.Value);
								
								t_precision = _c.Value;
								_c.SyncParent();
								return CreateDoublePrecisionType(double_value, t_precision);
							}
						}
					}
				}
			}
					
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		

		
		/// <summary>
		/// Delegates to the DateTime production on a child fragment and wraps a non-failed result
		/// with CreateDateTimeType. A failed result is rolled back, the cursor is reset to _IC, and
		/// default is returned.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDateTimeType DatetimeType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> _c;
			_c = default;

			int _IC;
			_IC = 0;
			Miberia.AnsiSql.AST.SqlDateTime value;
			
			if (s.MλAlloc(ref _c)) {
				// Binding Local State
				_IC = _c.RootIndex;
				_c.Save();
				
				// ObjectFlow Source For Input #0 [object DateTime]
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> dateTimeFragment;
				// The child fragment starts at the saved position, so DateTime reads from the same
				// token this production would have read first.
				dateTimeFragment = _c.CreateFragment();
				value = DateTime(in dateTimeFragment);
				
				// Checking for a Non-Terminal Failed Answer
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(value)) {
					_c.Rollback();
				}
				else {
					_c.Sync();
					_c.Commit();
					
					_c.SyncParent();
					return CreateDateTimeType(value);
				}
			}
			
			// Backtracking the state of FragmentO LAhead
			_c.Reset(_IC);
			return default;
		}
		
		#endregion

	}
}
