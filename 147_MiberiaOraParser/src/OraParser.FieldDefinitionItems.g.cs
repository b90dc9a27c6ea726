using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using CommonParser = Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime; using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Parser;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
namespace Miberia.Ora.Parser{

	public partial class OraParser: SqlParser {
		protected virtual OraFieldDefinitionsItem FieldDefinitionsItem(in Fragment<Token> s){
				CursorForFragment<Token> c;
				int r = 0;
				Fragment<Token> p;
				OraFieldDefinitionCsv lhsFieldDefinitionCSV;OraFieldDefinitionCsv f;

				OraFieldDefinitionAll lhsFieldDefinitionAllFields;OraFieldDefinitionAll a;

				OraFieldDefinitionMissing lhsFieldDefinitionMissingField;OraFieldDefinitionMissing m;

				OraFieldDefinitionReject lhsFieldDefinitionReject;OraFieldDefinitionReject h;

				OraFieldDefinitionDateFormat lhsFieldDefinitionDateFormat;OraFieldDefinitionDateFormat n;

				OraFieldDefinitionNullif lhsFieldDefinitionNullIfNoNullif;OraFieldDefinitionNullif o;

				OraFieldDefinitionIgnoreChars lhsFieldDefinitionIgnoreChars;OraFieldDefinitionIgnoreChars i;

				OraFieldDefinitionDelimSpec lhsDelimSpec;OraFieldDefinitionDelimSpec j;

				OraFieldDefinitionTrimSpec lhsTrimSpec;OraFieldDefinitionTrimSpec k;

				OraRejectLimitValue lhsRejectLimitValue;OraRejectLimitValue q;

				
				if(s.MλAlloc(out c))
				{
					r = c.RootIndex;
					c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionCSV = this.FieldDefinitionCSV(p);
					if(lhsFieldDefinitionCSV.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						f =lhsFieldDefinitionCSV;
						c.SyncParent();return f;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
					r = c.RootIndex;
					c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionAllFields = this.FieldDefinitionAllFields(p);
					if(lhsFieldDefinitionAllFields.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						a =lhsFieldDefinitionAllFields;
						c.SyncParent();return a;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
				r = c.RootIndex;
				c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionMissingField = this.FieldDefinitionMissingField(p);
					if(lhsFieldDefinitionMissingField.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						m =lhsFieldDefinitionMissingField;
						c.SyncParent();return m;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
				r = c.RootIndex;
				c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionReject = this.FieldDefinitionReject(p);
					if(lhsFieldDefinitionReject.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						h =lhsFieldDefinitionReject;
						c.SyncParent();return h;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
					r = c.RootIndex;
					c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionDateFormat = this.FieldDefinitionDateFormat(p);
					if(lhsFieldDefinitionDateFormat.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						n =lhsFieldDefinitionDateFormat;
						c.SyncParent();return n;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
					r = c.RootIndex;
					c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionNullIfNoNullif = this.FieldDefinitionNullIfNoNullif(p);
					if(lhsFieldDefinitionNullIfNoNullif.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						o =lhsFieldDefinitionNullIfNoNullif;
						c.SyncParent();return o;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
					r = c.RootIndex;
					c.Save();
					p = c.CreateFragment();
					lhsFieldDefinitionIgnoreChars = this.FieldDefinitionIgnoreChars(p);
					if(lhsFieldDefinitionIgnoreChars.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						i =lhsFieldDefinitionIgnoreChars;
						c.SyncParent();return i;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
				r = c.RootIndex;
				c.Save();
					p = c.CreateFragment();
					lhsDelimSpec = this.DelimSpec(p);
					if(lhsDelimSpec.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						j =lhsDelimSpec;
						c.SyncParent();return j;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
				r = c.RootIndex;
				c.Save();
					p = c.CreateFragment();
					lhsTrimSpec = this.TrimSpec(p);
					if(lhsTrimSpec.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						k =lhsTrimSpec;
						c.SyncParent();return k;
					}
				}
				            c.Reset(r);
				if(s.MλAlloc(out c))
				{
				r = c.RootIndex;
				c.Save();
					p = c.CreateFragment();
					lhsRejectLimitValue = this.RejectLimitValue(p);
					if(lhsRejectLimitValue.MλIsFail()) {
						c.Rollback();
					}
					else {
						c.Sync();
						c.Commit();
						q =lhsRejectLimitValue;
						c.SyncParent(); return new OraRejectLimitValueAsFieldListIem(q);
					}
				}
				            c.Reset(r);
				return null;
			}//method

		protected virtual OraFieldDefinitionCsv FieldDefinitionCSV(in Fragment<Token> s){
		CursorForFragment<Token> c;						int r = 0;
		uint I = 0;
		Token H=default;
		Token G=default;
		Token F=default;
		(Token emb, Token wth) W = default;

		if(!s.MλAlloc(out c)) return null;
		r = c.RootIndex;
		if(!c.MoveNext()) goto MλLabel2;
		if(c.Value is null || !c.Value.MλMatch(Tokens._CSV, this)) {
			this.MλFailed(c.Value); goto MλLabel2; }
		MλMatched(c.Value); 
		H=c.Value;
		c.Save();
		if(!c.MoveNext()) {
			c.Restore();
			I|=(0b10);
			goto MλDone;
		}
		I&=~(0b10u);
		W=(F,G);
		I&=~(0b01u);
		if(c.Value is null || !c.Value.MλMatch(Tokens._WITH, this)) {
			MλFailed(c.Value); goto MλLabel1; }
		MλMatched(c.Value);
		MλLabel0:
		G=c.Value;
		if(c.MoveNext()) {
			if(c.Value is not null && c.Value.MλMatch(Tokens._EMBEDDED, this)) {MλMatched(c.Value);
				F=c.Value;
				goto MλDone;
			}else { MλFailed(c.Value); }
		}
		MλLabel1:
		if((I & (0b01)) is 0) {
			I|=(0b01);
			if(c.Value is not null && c.Value.MλMatch(Tokens._WITHOUT, this)) {MλMatched(c.Value);
				goto MλLabel0;
			}else{MλFailed(c.Value);}
		}
		if((I&(0b10)) is 0) {
			I|=(0b10); 
			c.Restore();
			F=W.emb;
			G=W.wth;
			goto MλDone;
		}
		c.Rollback();
		MλLabel2:
		c.Reset(r);
		return null;
		MλDone:
			c.SyncParent(); return CreateFieldDefinitionCSV(H,G,F);
			}

		protected virtual OraFieldDefinitionAll FieldDefinitionAllFields(in Fragment<Token> s){
		CursorForFragment<Token> c;						int r = 0;
		Token J=default;
		Token I=default;
		Token H=default;
		Token G=default;
		Token F=default;

		if(s.MλAlloc(out c))
		{
			r = c.RootIndex;
			if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._ALL, this)) {
MλMatched(c.Value); 
J=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._FIELDS, this)){
MλMatched(c.Value); 
I=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._OVERRIDE, this)){
MλMatched(c.Value); 
H=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._THESE, this)){
MλMatched(c.Value); 
G=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._FIELDS, this)){
MλMatched(c.Value); 
F=c.Value;
						goto MλDone;
					}else{
							MλFailed(c.Value); }}
					}else {
									MλFailed(c.Value); }}
					}else {
								MλFailed(c.Value); }}
				}else {
							MλFailed(c.Value); }}
		}else {
						MλFailed(c.Value); }}
		}
		c.Reset(r);
		return null;
		MλDone:
		c.SyncParent(); return CreateFieldDefinitionAllFields(J,I,H,G,F);
			}

		protected virtual OraFieldDefinitionMissing FieldDefinitionMissingField(in Fragment<Token> s){
		CursorForFragment<Token> c;						int r = 0;
		Token J=default;
		Token I=default;
		Token H=default;
		Token G=default;
		Token F=default;

		if(s.MλAlloc(out c))
		{
			r = c.RootIndex;
			if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._MISSING, this)) {
MλMatched(c.Value); 
J=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._FIELD, this)){
MλMatched(c.Value); 
I=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._VALUES, this)){
MλMatched(c.Value); 
H=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._ARE, this)){
MλMatched(c.Value); 
G=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._NULL, this)){
MλMatched(c.Value); 
F=c.Value;
						goto MλDone;
					}else{
							MλFailed(c.Value); }}
					}else {
									MλFailed(c.Value); }}
					}else {
								MλFailed(c.Value); }}
				}else {
							MλFailed(c.Value); }}
		}else {
						MλFailed(c.Value); }}
		}
		c.Reset(r);
		return null;
		MλDone:
		c.SyncParent(); return CreateFieldDefinitionMissingField(J,I,H,G,F);
			}

		protected virtual OraFieldDefinitionReject FieldDefinitionReject(in Fragment<Token> s){
		CursorForFragment<Token> c;						int r = 0;
		Token K=default;
		Token J=default;
		Token I=default;
		Token H=default;
		Token G=default;
		Token F=default;

		if(s.MλAlloc(out c))
		{
			r = c.RootIndex;
			if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._REJECT, this)) {
MλMatched(c.Value); 
K=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._ROWS, this)){
MλMatched(c.Value); 
J=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._WITH, this)){
MλMatched(c.Value); 
I=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._ALL, this)){
MλMatched(c.Value); 
H=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._NULL, this)){
MλMatched(c.Value); 
G=c.Value;
					if(c.MoveNext()) {if(c.Value is not null && c.Value.MλMatch(Tokens._FIELDS, this)){
MλMatched(c.Value); 
F=c.Value;
						goto MλDone;
					}else{
							MλFailed(c.Value); }}
					}else{
							MλFailed(c.Value); }}
					}else {
									MλFailed(c.Value); }}
					}else {
								MλFailed(c.Value); }}
				}else {
							MλFailed(c.Value); }}
		}else {
						MλFailed(c.Value); }}
		}
		c.Reset(r);
		return null;
		MλDone:
		c.SyncParent(); return CreateFieldDefinitionReject(K,J,I,H,G,F);
			}


		}}
