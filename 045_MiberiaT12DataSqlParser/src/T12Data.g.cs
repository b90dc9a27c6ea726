namespace Miberia.T12Data.Sql.Parser
{
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using System.Collections.Generic;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;

    public partial class TdParser : SqlParser
    {

		/// <summary>
		/// Parses a `AlterOptionsAddColumnName` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected virtual TdAlterOptionsAddColumnName AlterOptionsAddColumnName(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			uint m_1 = 0;
			int i_9 = 0;
			Zenletia.Parsers.Coco.Token i_10 = null;
			TdColumnRowSystemKeyword i_14 = null;
			TdColumnRowSystemKeyword i_13 = null;
			Zenletia.Parsers.Coco.Token i_17 = null;
			IList<SqlTableElement> d_62 = null;
			IList<Zenletia.Parsers.Coco.Token> d_63 = null;
			bool? i_21 = default;
			Zenletia.Parsers.Coco.Token i_23 = null;
			TdIntoOrAutoCompress i_25 = null;
			TdIntoOrAutoCompress r_2 = null;
			var i_29 = r_2;
			var i_26 = i_23;
			var i_27 = i_17;
			var i_28 = i_13;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1;
			if (!s.MλAlloc(ref c_1)) {
				goto L_3;
			}
			i_9 = c_1.c.RootIndex;
			if (!c_1.c.MoveNext()) {
				goto L_7;
			}
			var i_11 = c_1.c.Value;
			if (i_11 is null || !i_11.MλMatch(Tokens._ADD, this, default(RObjectType))) {
				this.MλFailed(c_1.c.Value);
				goto L_7;
			}
			this.MλMatched(c_1.c.Value);
			i_10 = c_1.c.Value;
			c_1.c.Save();
			m_1 &= 4294967287;
			i_28 = i_13;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_14 = ColumnRowSystemKeyword(s_1);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdColumnRowSystemKeyword>(i_14)) {
				c_1.c.Rollback();
				goto L_6;
			}
			c_1.c.Sync();
			c_1.c.Commit();
			i_13 = i_14;
		L_0:;
			c_1.c.Save();
			if (!c_1.c.MoveNext()) {
				m_1 |= 4;
			} else {
				m_1 &= 4294967291;
				i_27 = i_17;
				var i_18 = c_1.c.Value;
				if (i_18 is null || !i_18.MλMatch(Tokens._LPAR, this, default(RObjectType))) {
					this.MλFailed(c_1.c.Value);
					goto L_5;
				}
				this.MλMatched(c_1.c.Value);
				i_17 = c_1.c.Value;
			}
		L_1:;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_21 = base.Seq<SqlTableElement, TdParser>(this, ref s_1, new BaseParser.SequenceElementParser<SqlTableElement, TdParser>((p, s_2) => p.ColumnsDefinitionForAlter(s_2)), Tokens._COMMA, ref d_62, ref d_63, false, 1, int.MaxValue);
			if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(i_21)) {
				goto L_8;
			}
			c_1.c.Sync();
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<IList<SqlTableElement>>(d_62)) {
				goto L_8;
			}
			c_1.c.Commit();
			c_1.c.Save();
			if (!c_1.c.MoveNext()) {
				m_1 |= 2;
			} else {
				m_1 &= 4294967293;
				i_26 = i_23;
				if (i_17 is null) {
					goto L_4;
				}
				var i_22 = c_1.c.Value;
				if (i_22 is null || !i_22.MλMatch(Tokens._RPAR, this, default(RObjectType))) {
					this.MλFailed(c_1.c.Value);
					goto L_4;
				}
				this.MλMatched(c_1.c.Value);
				i_23 = c_1.c.Value;
			}
		L_2:;
			c_1.c.Save();
			m_1 &= 4294967294;
			i_29 = r_2;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_25 = IntoOrAutoCompress(s_1);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdIntoOrAutoCompress>(i_25)) {
				c_1.c.Rollback();
			} else {
				c_1.c.Sync();
				c_1.c.Commit();
				r_2 = i_25;
				goto L_9;
			}
		L_3:;
			if ((m_1 & 1) == 0) {
				m_1 |= 1;
				c_1.c.Restore();
				r_2 = i_29;
				goto L_9;
			}
			c_1.c.Rollback();
		L_4:;
			if ((m_1 & 2) == 0) {
				c_1.c.Restore();
				m_1 |= 2;
				i_23 = i_26;
				goto L_2;
			}
			c_1.c.Rollback();
		L_5:;
			if ((m_1 & 4) == 0) {
				c_1.c.Restore();
				m_1 |= 4;
				i_17 = i_27;
				goto L_1;
			}
			c_1.c.Rollback();
		L_6:;
			if ((m_1 & 8) == 0) {
				m_1 |= 8;
				c_1.c.Restore();
				i_13 = i_28;
				goto L_0;
			}
			c_1.c.Rollback();
		L_7:;
			c_1.c.Reset(i_9);
			goto L_10;
		L_8:;
			c_1.c.Rollback();
			goto L_5;
		L_9:;
			c_1.c.SyncParent();
			return CreateAlterOptionsAddColumnName(i_10, i_13, i_17, d_62, d_63, i_23, r_2);
		L_10:;
			return default;
		}

		/// <summary>
		/// Parses a `ColumnsDefinitionForAlter` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected virtual SqlColumnDefinition ColumnsDefinitionForAlter(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			uint m_1 = 0;
			int i_2 = 0;
			SqlName i_3 = null;
			SqlName d_16 = null;
			SqlDataType i_4 = null;
			SqlDataType d_17 = null;
			ISqlColumnDefinitionOption i_5 = null;
			IList<ISqlColumnDefinitionOption> d_15 = null;
			int d_1 = 0;
			var i_6 = d_17;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1;
			if (!s.MλAlloc(ref c_1)) {
				goto L_1;
			}
			i_2 = c_1.c.RootIndex;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_3 = Name(ref s_1, Forbidden);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(i_3)) {
				c_1.c.Rollback();
				goto L_2;
			}
			c_1.c.Sync();
			c_1.c.Commit();
			d_16 = i_3;
			c_1.c.Save();
			m_1 &= 4294967294;
			i_6 = d_17;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_4 = Type(ref s_1);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(i_4)) {
				c_1.c.Rollback();
				goto L_1;
			}
			c_1.c.Sync();
			c_1.c.Commit();
			d_17 = i_4;
		L_0:;
			d_1 = d_15?.Count ?? 0;
			while (true) {
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_5 = ColumnDefinitionOption(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlColumnDefinitionOption>(i_5)) {
					c_1.c.Rollback();
					break;
				}
				c_1.c.Sync();
				c_1.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption>(ref d_15, i_5);
				d_1 = d_15?.Count ?? 0;
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlColumnDefinitionOption>(d_15, d_1);
			goto L_3;
		L_1:;
			if ((m_1 & 1) == 0) {
				m_1 |= 1;
				c_1.c.Restore();
				d_17 = i_6;
				goto L_0;
			}
			c_1.c.Rollback();
		L_2:;
			c_1.c.Reset(i_2);
			goto L_4;
		L_3:;
			c_1.c.SyncParent();
			return CreateColumnDefinition(d_16, d_17, d_15);
		L_4:;
			return default;
		}

		/// <summary>
		/// Parses a `ColumnDefinition` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected override SqlColumnDefinition ColumnDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s, bool isInCreateTableElementSequence)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			uint m_1 = 0;
			int d_49 = 0;
			int i_1 = 0;
			SqlName i_2 = null;
			SqlName d_45 = null;
			ISqlColumnDefinitionOption i_3 = null;
			IList<ISqlColumnDefinitionOption> d_40 = null;
			SqlDataType i_4 = null;
			SqlDataType d_52 = null;
			Slice<Zenletia.Parsers.Coco.Token> d_64 = default;
			ISqlColumnDefinitionOption i_5 = null;
			IList<ISqlColumnDefinitionOption> d_63 = null;
			Zenletia.Parsers.Coco.Token i_7 = null;
			int d_50 = 0;
			var i_9 = d_52;
			int d_39 = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1;
			if (!MatchOps.MλMatch<bool, TdParser>(isInCreateTableElementSequence, true, this, default(RStructType))) {
				MatchOps.MλFailed<TdParser, bool>(this, isInCreateTableElementSequence);
			} else {
				MatchOps.MλMatched<TdParser, bool>(this, isInCreateTableElementSequence);
				if (!s.MλAlloc(ref c_1)) {
					goto L_1;
				}
				i_1 = c_1.c.RootIndex;
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_2 = Name(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(i_2)) {
					c_1.c.Rollback();
					goto L_3;
				}
				c_1.c.Sync();
				c_1.c.Commit();
				d_45 = i_2;
				d_39 = d_40?.Count ?? 0;
				while (true) {
					c_1.c.Save();
					s_1 = c_1.c.CreateFragment();
					i_3 = ColumnDefinitionOption(ref s_1);
					if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlColumnDefinitionOption>(i_3)) {
						c_1.c.Rollback();
						break;
					}
					c_1.c.Sync();
					c_1.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption>(ref d_40, i_3);
					d_39 = d_40?.Count ?? 0;
				}
				Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlColumnDefinitionOption>(d_40, d_39);
				c_1.c.Save();
				m_1 &= 4294967293;
				i_9 = d_52;
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_4 = Type(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(i_4)) {
					c_1.c.Rollback();
					goto L_2;
				}
				c_1.c.Sync();
				c_1.c.Commit();
				d_52 = i_4;
			L_0:;
				d_49 = c_1.c.RootIndex + 1;
				d_50 = d_63?.Count ?? 0;
				while (true) {
					c_1.c.Save();
					s_1 = c_1.c.CreateFragment();
					i_5 = ColumnDefinitionOption(ref s_1);
					if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlColumnDefinitionOption>(i_5)) {
						c_1.c.Rollback();
						break;
					}
					c_1.c.Sync();
					c_1.c.Commit();
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption>(ref d_63, i_5);
					c_1.c.CreateSlice(d_49, ref d_64);
					d_50 = d_63?.Count ?? 0;
				}
				Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlColumnDefinitionOption>(d_63, d_50);
				if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref c_1.c, 1, ref i_7)) {
					goto L_2;
				}
				m_1 &= 4294967294;
				if (i_7 is null || !i_7.MλMatch(Tokens._COMMA, this, default(RObjectType))) {
					this.MλFailed(i_7);
				} else {
					this.MλMatched(i_7);
					goto L_4;
				}
			L_1:;
				if ((m_1 & 1) == 0) {
					m_1 |= 1;
					if (i_7 is object && i_7.MλMatch(Tokens._RPAR, this, default(RObjectType))) {
						this.MλMatched(i_7);
						goto L_4;
					}
					this.MλFailed(i_7);
				}
			L_2:;
				if ((m_1 & 2) == 0) {
					m_1 |= 2;
					c_1.c.Restore();
					d_52 = i_9;
					goto L_0;
				}
				c_1.c.Rollback();
			L_3:;
				c_1.c.Reset(i_1);
				goto L_5;
			L_4:;
				c_1.c.SyncParent();
				return CreateColumnDefinition(d_45, d_40, d_52, d_63);
			}
		L_5:;
			if (!MatchOps.MλMatch<bool, TdParser>(isInCreateTableElementSequence, false, this, default(RStructType))) {
				MatchOps.MλFailed<TdParser, bool>(this, isInCreateTableElementSequence);
			} else {
				MatchOps.MλMatched<TdParser, bool>(this, isInCreateTableElementSequence);
				return base.ColumnDefinition(in s, isInCreateTableElementSequence);
			}
			return default;
		}

		/// <summary>
		/// Parses a `DollarNamedColumnDefinition` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected virtual SqlColumnDefinition DollarNamedColumnDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			uint m_1 = 0;
			int d_8 = 0;
			int i_1 = 0;
			Zenletia.Parsers.Coco.Token i_4 = null;
			ISqlColumnDefinitionOption i_5 = null;
			IList<ISqlColumnDefinitionOption> d_15 = null;
			SqlDataType i_6 = null;
			SqlDataType d_13 = null;
			Slice<Zenletia.Parsers.Coco.Token> d_17 = default;
			ISqlColumnDefinitionOption i_7 = null;
			IList<ISqlColumnDefinitionOption> d_16 = null;
			Zenletia.Parsers.Coco.Token i_8 = null;
			int d_9 = 0;
			var i_9 = d_13;
			int d_1 = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1;
			if (!s.MλAlloc(ref c_1)) {
				goto L_1;
			}
			i_1 = c_1.c.RootIndex;
			if (!c_1.c.MoveNext()) {
				goto L_3;
			}
			var i_2 = c_1.c.Value;
			if (i_2 is null || !i_2.MλMatch(Tokens._DOLLARSIGN, this, default(RObjectType))) {
				this.MλFailed(c_1.c.Value);
				goto L_3;
			}
			this.MλMatched(c_1.c.Value);
			i_4 = c_1.c.Value;
			d_1 = d_15?.Count ?? 0;
			while (true) {
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_5 = ColumnDefinitionOption(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlColumnDefinitionOption>(i_5)) {
					c_1.c.Rollback();
					break;
				}
				c_1.c.Sync();
				c_1.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption>(ref d_15, i_5);
				d_1 = d_15?.Count ?? 0;
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlColumnDefinitionOption>(d_15, d_1);
			c_1.c.Save();
			m_1 &= 4294967293;
			i_9 = d_13;
			c_1.c.Save();
			s_1 = c_1.c.CreateFragment();
			i_6 = Type(ref s_1);
			if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDataType>(i_6)) {
				c_1.c.Rollback();
				goto L_2;
			}
			c_1.c.Sync();
			c_1.c.Commit();
			d_13 = i_6;
		L_0:;
			d_8 = c_1.c.RootIndex + 1;
			d_9 = d_16?.Count ?? 0;
			while (true) {
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_7 = ColumnDefinitionOption(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlColumnDefinitionOption>(i_7)) {
					c_1.c.Rollback();
					break;
				}
				c_1.c.Sync();
				c_1.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption>(ref d_16, i_7);
				c_1.c.CreateSlice(d_8, ref d_17);
				d_9 = d_16?.Count ?? 0;
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlColumnDefinitionOption>(d_16, d_9);
			if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref c_1.c, 1, ref i_8)) {
				goto L_2;
			}
			m_1 &= 4294967294;
			if (i_8 is null || !i_8.MλMatch(Tokens._COMMA, this, default(RObjectType))) {
				this.MλFailed(i_8);
			} else {
				this.MλMatched(i_8);
				goto L_4;
			}
		L_1:;
			if ((m_1 & 1) == 0) {
				m_1 |= 1;
				if (i_8 is object && i_8.MλMatch(Tokens._RPAR, this, default(RObjectType))) {
					this.MλMatched(i_8);
					goto L_4;
				}
				this.MλFailed(i_8);
			}
		L_2:;
			if ((m_1 & 2) == 0) {
				m_1 |= 2;
				c_1.c.Restore();
				d_13 = i_9;
				goto L_0;
			}
			c_1.c.Rollback();
		L_3:;
			c_1.c.Reset(i_1);
			goto L_5;
		L_4:;
			c_1.c.SyncParent();
			return CreateColumnDefinition(CreateSimpleName(i_4), d_15, d_13, d_16);
		L_5:;
			return default;
		}

		/// <summary>
		/// Parses a `IntoOrAutoCompress` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected virtual TdIntoOrAutoCompress IntoOrAutoCompress(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			int i_1 = 0;
			SqlInto i_2 = null;
			SqlInto i_3 = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1;
			if (s.MλAlloc(ref c_1)) {
				i_1 = c_1.c.RootIndex;
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_2 = Into(ref s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlInto>(i_2)) {
					c_1.c.Rollback();
				} else {
					c_1.c.Sync();
					c_1.c.Commit();
					i_3 = i_2;
					goto L_0;
				}
			}
			c_1.c.Reset(i_1);
			goto L_1;
		L_0:;
			c_1.c.SyncParent();
			return new TdIntoOrAutoCompress(i_3);
		L_1:;
			TdAutoCompress i_5 = null;
			TdAutoCompress i_6 = null;
			if (s.MλAlloc(ref c_1)) {
				i_1 = c_1.c.RootIndex;
				c_1.c.Save();
				s_1 = c_1.c.CreateFragment();
				i_5 = AutoCompress(s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdAutoCompress>(i_5)) {
					c_1.c.Rollback();
				} else {
					c_1.c.Sync();
					c_1.c.Commit();
					i_6 = i_5;
					goto L_2;
				}
			}
			c_1.c.Reset(i_1);
			goto L_3;
		L_2:;
			c_1.c.SyncParent();
			return new TdIntoOrAutoCompress(i_6);
		L_3:;
			return default;
		}

		/// <summary>
		/// Parses a `ColumnRowSystemKeyword` element.
		/// </summary>
		/// <param name="s">The tokens to parse.</param>
		/// <returns>The parsed element, or null if the start is not found.</returns>
		protected virtual TdColumnRowSystemKeyword ColumnRowSystemKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c_1 = default;
			int i_1 = 0;
			Zenletia.Parsers.Coco.Token i_4 = null;
			if (s.MλAlloc(ref c_1)) {
				i_1 = c_1.c.RootIndex;
				if (c_1.c.MoveNext()) {
					var i_2 = c_1.c.Value;
					if (i_2 is null || !i_2.MλMatch(Tokens._SYSTEM, this, default(RObjectType))) {
						this.MλFailed(c_1.c.Value);
					} else {
						this.MλMatched(c_1.c.Value);
						i_4 = c_1.c.Value;
						goto L_0;
					}
				}
			}
			c_1.c.Reset(i_1);
			goto L_1;
		L_0:;
			c_1.c.SyncParent();
			return CreateSystemKeyword(i_4);
		L_1:;
			TdColumnOrRowKeyword i_6 = null;
			TdColumnOrRowKeyword i_7 = null;
			if (s.MλAlloc(ref c_1)) {
				i_1 = c_1.c.RootIndex;
				c_1.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_1 = c_1.c.CreateFragment();
				i_6 = ColumnOrRow(s_1);
				if (AnyTypeButStructMatch.MatcherOps.MλIsFail<TdColumnOrRowKeyword>(i_6)) {
					c_1.c.Rollback();
				} else {
					c_1.c.Sync();
					c_1.c.Commit();
					i_7 = i_6;
					goto L_2;
				}
			}
			c_1.c.Reset(i_1);
			goto L_3;
		L_2:;
			c_1.c.SyncParent();
			return i_7;
		L_3:;
			return default;
		}
	}
}
