/*
 * Parses the option list of an Oracle opaque-format clause into AST nodes by recursive descent
 * over a token fragment, and within it the VERSION and COMPRESSION clauses. Every rule follows one
 * backtracking pattern. It allocates a cursor from the input fragment, saves a mark and hands a
 * child fragment to a sub-rule. On failure it rolls back; on success it runs Sync, Commit and
 * SyncParent to push the consumed position back to the caller. OpaqueFormat tries fifteen
 * alternatives in a fixed order. VersionClause goes through VersionOption, which tries
 * CompatibleLatestOption and then VersionString over VersionExpr, and any rule that matches
 * nothing resets to its root index and returns null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser;
    /// <summary>
    /// Parser for Oracle SQL
    /// </summary>
    public partial class OraParser : SqlParser
{
	#region Opaque Format Clause
	/// <summary>
	/// OpaqueFormat
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>IOraOpaqueFormat</returns>
	protected virtual IOraOpaqueFormat OpaqueFormat(in Fragment<Token> s) {
		// This is an ordered choice: the first alternative whose sub-rule does not report failure
		// wins. A rule that matches a prefix of a later alternative's input therefore shadows it,
		// and reordering the blocks changes which node is produced.
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		Fragment<Token> fragment;
		// OpaqueFormat =
		// OraRecordFormatInfo |
		if (s.MλAlloc(ref c)) {
			// root is reread on each allocation, so each Reset below returns to where this
			// alternative started.
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraRecordFormatInfo recordFormatInfo = this.RecordFormatInfo(fragment);
			if (recordFormatInfo.MλIsFail())
			{
				// Rollback discards the mark from Save, leaving the input as it was for the next
				// alternative.
				c.Rollback();
			}
			else {
				// Sync, Commit and then SyncParent copy the child's consumed position into this
				// cursor and on to the caller's fragment. Skipping any of them would leave the
				// caller re-reading tokens this node already consumed.
				c.Sync();
				c.Commit();
				c.SyncParent();
				return recordFormatInfo;
			}
		}
		c.Reset(root);
		// | OraRecordSpecItem |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			// This alternative is filled by RecordSpecLoadWhen, so that is the only form of
			// OraRecordSpecItem accepted here.
			OraRecordSpecItem recordSpecItem = this.RecordSpecLoadWhen(fragment);
			if (recordSpecItem.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return recordSpecItem;
			}
		}
		c.Reset(root);
		// | OraFieldDefinitions |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraFieldDefinitions fieldDefinitions = this.FieldDefinitions(fragment);
			if (fieldDefinitions.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return fieldDefinitions;
			}
		}
		c.Reset(root);
		// | OraColumnTransformsClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraColumnTransformsClause columnTransforms = this.ColumnTransformsClause(fragment);
			if (columnTransforms.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return columnTransforms;
			}
		}
		c.Reset(root);
		// | OraParallelClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraParallelClause parallel = this.ParallelClause(fragment);
			if (parallel.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return parallel;
			}
		}
		c.Reset(root);
		// | OraVersionClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraVersionClause version = this.VersionClause(fragment);
			if (version.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return version;
			}
		}
		c.Reset(root);
		// | OraCompressionClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraCompressionClause compression = this.CompressionClause(fragment);
			if (compression.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return compression;
			}
		}
		c.Reset(root);
		// | OraDatapumpClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraDatapumpClause datapump = this.DatapumpClause(fragment);
			if (datapump.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return datapump;
			}
		}
		c.Reset(root);
		// | OraDebugClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraDebugClause debug = this.DebugClause(fragment);
			if (debug.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return debug;
			}
		}
		c.Reset(root);
		// | OraEncryptionClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraEncryptionClause encryption = this.EncryptionClause(fragment);
			if (encryption.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return encryption;
			}
		}
		c.Reset(root);
		// | OraHadoopTrailersClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraHadoopTrailersClause hadoopTrailers = this.HadoopTrailersClause(fragment);
			if (hadoopTrailers.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return hadoopTrailers;
			}
		}
		c.Reset(root);
		// | OraJobClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraJobClause job = this.JobClause(fragment);
			if (job.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return job;
			}
		}
		c.Reset(root);
		// | OraLogfileNologfileClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraLogfileNologfileClause logfile = this.LogfileNologfileClause(fragment);
			if (logfile.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return logfile;
			}
		}
		c.Reset(root);
		// | OraWorkeridClause |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraWorkeridClause workerid = this.WorkeridClause(fragment);
			if (workerid.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return workerid;
			}
		}
		c.Reset(root);
		// | OraDatapumpAccessParameter
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraDatapumpAccessParameter datapumpAccessParameter = this.DatapumpAccessParameter(fragment);
			if (datapumpAccessParameter.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return datapumpAccessParameter;
			}
		}
		c.Reset(root);
		// Null signals that none of the fifteen alternatives matched at this position.
		return null;
	}
	#endregion

	#region Version Clause
	/// <summary>
	/// VersionClause
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>OraVersionClause</returns>
	protected virtual OraVersionClause VersionClause(in Fragment<Token> s) {
		// Parses VERSION, an optional EQ and a version option. The EQ is backtracked rather than
		// predicted, so the option is retried without it when the first attempt does not parse.
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		// eqSkipped records that the no-EQ attempt has been made, or that nothing follows VERSION,
		// and it ends the retry loop. tryOption says an option attempt is due.
		bool eqSkipped = false;
		bool tryOption = false;
		int root = 0;
		Token version = null;
		Token eq = null;
		// savedEq keeps the value from before any EQ match (null), so the no-EQ retry clears an EQ
		// token matched earlier.
		Token savedEq = eq;
		// VersionClause =
		// Tokens._VERSION:v Tokens._EQ? VersionOption:option
		// { return CreateVersionClause(v, eq, option); }
		if (s.MλAlloc(ref c))
		{
			root = c.RootIndex;
			if (!c.MoveNext())
			{
				c.Reset(root);
				return null;
			}
			if (!(c.Value is not null && c.Value.MλMatch(AnsiTokens._VERSION, this, default(RObjectType))))
			{
				MλFailed(c.Value);
				c.Reset(root);
				return null;
			}
			MλMatched(c.Value);
			version = c.Value;
			// This mark, just after VERSION, is where the retry without EQ restarts.
			c.Save();
			if (!c.MoveNext())
			{
				// Nothing follows VERSION, so the option is attempted once with no EQ and the loop
				// then ends.
				eqSkipped = true;
				tryOption = true;
			}
			else
			{
				savedEq = eq;
				if (c.Value is not null && c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType)))
				{
					MλMatched(c.Value);
					eq = c.Value;
					tryOption = true;
				}
				else
				{
					// A token other than EQ leaves tryOption false, so the loop goes straight to
					// the retry, which treats this token as the start of the option.
					MλFailed(c.Value);
				}
			}
		}
		// The loop runs at most twice: first with EQ if one matched, then without it from the mark
		// after VERSION. Example: for VERSION = LATEST the first pass succeeds with eq set. For
		// VERSION LATEST the first pass is skipped, Restore returns to LATEST and
		// CompatibleLatestOption matches it with eq null.
		while (true)
		{
			if (tryOption)
			{
				c.Save();
				Fragment<Token> fragment = c.CreateFragment();
				IOraVersionOption option = this.VersionOption(fragment);
				if (option.MλIsFail())
				{
					c.Rollback();
				}
				else {
					c.Sync();
					c.Commit();
					c.SyncParent();
					return CreateVersionClause(version, eq, option);
				}
			}
			if (eqSkipped)
			{
				break;
			}
			// When the option after a matched EQ fails, the retry starts at the EQ token itself.
			// It then succeeds only if VersionOption accepts that token.
			c.Restore();
			eqSkipped = true;
			eq = savedEq;
			tryOption = true;
		}
		// Both attempts failed, so the mark is dropped and the cursor returns to the root.
		c.Rollback();
		c.Reset(root);
		return null;
	}
	#endregion

	#region Version Option
	/// <summary>
	/// VersionOption
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>IOraVersionOption</returns>
	protected virtual IOraVersionOption VersionOption(in Fragment<Token> s) {
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		Fragment<Token> fragment;
		// VersionOption =
		// OraCompatibleLatestOption |
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			// COMPATIBLE and LATEST are tried before the general expression, so those keywords
			// become an OraCompatibleLatestOption rather than a name inside an OraVersionString.
			OraCompatibleLatestOption compatibleLatest = this.CompatibleLatestOption(fragment);
			if (compatibleLatest.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return compatibleLatest;
			}
		}
		c.Reset(root);
		// | OraVersionString
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			OraVersionString versionString = this.VersionString(fragment);
			if (versionString.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return versionString;
			}
		}
		c.Reset(root);
		return null;
	}
	#endregion

	#region CompatibleLatestOption
	/// <summary>
	/// CompatibleLatestOption
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>OraCompatibleLatestOption</returns>
	protected virtual OraCompatibleLatestOption CompatibleLatestOption(in Fragment<Token> s) {
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		Token keyword = null;
		// CompatibleLatestOption =
		// ( Tokens._COMPATIBLE | Tokens._LATEST ):c
		// { return CreateCompatibleLatestOption(c); }
		if (s.MλAlloc(ref c))
		{
			root = c.RootIndex;
			if (!c.MoveNext())
			{
				c.Reset(root);
				return null;
			}
			// Both keywords are tested against this same token, with no second MoveNext between
			// them.
			c.Save();
			if (c.Value is not null && c.Value.MλMatch(AnsiTokens._COMPATIBLE, this, default(RObjectType)))
			{
				MλMatched(c.Value);
				keyword = c.Value;
				// Only SyncParent runs on success because no child fragment was created; the
				// single token read here is the whole match.
				c.SyncParent();
				return CreateCompatibleLatestOption(keyword);
			}
			MλFailed(c.Value);
		}
		else
		{
			c.Restore();
		}
		// Reached after COMPATIBLE did not match the token, which is now tested as LATEST.
		if (c.Value is not null && c.Value.MλMatch(AnsiTokens._LATEST, this, default(RObjectType)))
		{
			MλMatched(c.Value);
			keyword = c.Value;
			c.SyncParent();
			return CreateCompatibleLatestOption(keyword);
		}
		MλFailed(c.Value);
		c.Rollback();
		c.Reset(root);
		return null;
	}
	#endregion

	#region VersionString
	/// <summary>
	/// VersionString
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>OraVersionString</returns>
	protected virtual OraVersionString VersionString(in Fragment<Token> s) {
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		// VersionString =
		// VersionExpr:version
		// { return CreateVersionString(version); }
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			Fragment<Token> fragment = c.CreateFragment();
			// CreateVersionString wraps whatever VersionExpr returns, so a literal version and a
			// bare name both yield an OraVersionString.
			SqlExpr version = this.VersionExpr(fragment);
			if (version.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return CreateVersionString(version);
			}
		}
		c.Reset(root);
		return null;
	}
	#endregion

	#region VersionExpr
	/// <summary>
	/// VersionExpr
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>SqlExpr</returns>
	protected virtual SqlExpr VersionExpr(in Fragment<Token> s) {
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		Fragment<Token> fragment;
		// VersionExpr =
		// LiteralExpression:literal
		// | NameExpr:name
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			// The literal is tried before the name, so a token that parses as a literal never
			// becomes a name expression. These two sub-rules take the fragment by ref, unlike the
			// in parameters used elsewhere in this file.
			SqlExpr literal = this.LiteralExpression(ref fragment);
			if (literal.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return literal;
			}
		}
		c.Reset(root);
		if (s.MλAlloc(ref c)) {
			root = c.RootIndex;
			c.Save();
			fragment = c.CreateFragment();
			SqlExpr name = this.NameExpr(ref fragment);
			if (name.MλIsFail())
			{
				c.Rollback();
			}
			else {
				c.Sync();
				c.Commit();
				c.SyncParent();
				return name;
			}
		}
		c.Reset(root);
		return null;
	}
	#endregion

	#region Compression Clause
	/// <summary>
	/// CompressionClause
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>OraCompressionClause</returns>
	protected virtual OraCompressionClause CompressionClause(in Fragment<Token> s) {
		// Once COMPRESSION matches, this rule does not return null. Each of the state and level
		// words is optional, and whichever is absent reaches CreateCompressionClause as null.
		CursorForFragment<Token> c = new CursorForFragment<Token>();
		int root = 0;
		Token compression = null;
		Token state = null;
		Token level = null;
		Token savedLevel = level;
		Token savedState = state;
		bool tryOtherLevels = false;
		// CompressionClause =
		// Tokens._COMPRESSION:compression [ Tokens._ENABLED:enabled | Tokens._DISABLED:disabled ]? ( Tokens._BASIC | Tokens._LOW | Tokens._MEDIUM | Tokens._HIGH )?
		// { return CreateCompressionClause(compression, enabled ?? disabled, low ?? medium ?? high ?? basic); }
		if (s.MλAlloc(ref c))
		{
			root = c.RootIndex;
			if (!c.MoveNext())
			{
				c.Reset(root);
				return null;
			}
			if (!(c.Value is not null && c.Value.MλMatch(AnsiTokens._COMPRESSION, this, default(RObjectType))))
			{
				MλFailed(c.Value);
				c.Reset(root);
				return null;
			}
			MλMatched(c.Value);
			compression = c.Value;
			// The mark after COMPRESSION lets a token that is neither ENABLED nor DISABLED be
			// given back to the level test.
			c.Save();
			if (!c.MoveNext())
			{
				c.Restore();
			}
			else
			{
				savedState = state;
				if (c.Value is not null && c.Value.MλMatch(AnsiTokens._ENABLED, this, default(RObjectType)))
				{
					MλMatched(c.Value);
					state = c.Value;
				}
				else
				{
					MλFailed(c.Value);
					if (c.Value is not null && c.Value.MλMatch(AnsiTokens._DISABLED, this, default(RObjectType)))
					{
						MλMatched(c.Value);
						state = c.Value;
					}
					else
					{
						MλFailed(c.Value);
						// Example: in COMPRESSION HIGH, the token HIGH fails both state tests.
						// Restore rewinds to just after COMPRESSION and state returns to null, so
						// HIGH is read again below as the level.
						c.Restore();
						state = savedState;
					}
				}
			}
			// A fresh mark is set for the level. If the fragment ends here, Restore keeps state
			// and level as matched so far.
			c.Save();
			if (!c.MoveNext())
			{
				c.Restore();
			}
			else
			{
				savedLevel = level;
				if (c.Value is not null && c.Value.MλMatch(Tokens._BASIC, this, default(RObjectType)))
				{
					MλMatched(c.Value);
					level = c.Value;
				}
				else
				{
					MλFailed(c.Value);
					// BASIC is tested first, and the other levels are then tested against this
					// same current token rather than a new one.
					tryOtherLevels = true;
				}
			}
		}
		else
		{
			c.Restore();
			tryOtherLevels = true;
		}
		if (tryOtherLevels)
		{
			// Example: COMPRESSION ENABLED MEDIUM sets state to ENABLED. The token MEDIUM then
			// fails BASIC and LOW and matches MEDIUM.
			if (c.Value is not null && c.Value.MλMatch(Tokens._LOW, this, default(RObjectType)))
			{
				MλMatched(c.Value);
				level = c.Value;
			}
			else
			{
				MλFailed(c.Value);
				if (c.Value is not null && c.Value.MλMatch(Tokens._MEDIUM, this, default(RObjectType)))
				{
					MλMatched(c.Value);
					level = c.Value;
				}
				else
				{
					MλFailed(c.Value);
					if (c.Value is not null && c.Value.MλMatch(Tokens._HIGH, this, default(RObjectType)))
					{
						MλMatched(c.Value);
						level = c.Value;
					}
					else
					{
						MλFailed(c.Value);
						// With no level word, the rewind leaves the token unconsumed for the
						// caller and level stays null.
						c.Restore();
						level = savedLevel;
					}
				}
			}
		}
		// Pushes the position reached, after COMPRESSION and any matched state and level, to the
		// caller's fragment.
		c.SyncParent();
		return CreateCompressionClause(compression, state, level);
	}
	#endregion
}
