-- Written from its callers: TABLE(excel_source_udf(stage_file_path, 'Sheet1', 'YES')) yields one row per sheet row with its cells in data, keyed by the header row's names when the header row is 'YES', else F1, F2, ...
CREATE OR REPLACE FUNCTION excel_source_udf(file_path VARCHAR, sheet_name VARCHAR, header_row VARCHAR)
RETURNS TABLE (data OBJECT)
LANGUAGE PYTHON
RUNTIME_VERSION = '3.11'
PACKAGES = ('openpyxl', 'snowflake-snowpark-python')
HANDLER = 'ExcelSource'
AS
$$
import openpyxl
from snowflake.snowpark.files import SnowflakeFile

class ExcelSource:
    def process(self, file_path, sheet_name, header_row):
        with SnowflakeFile.open(file_path, 'rb', require_scoped_url=False) as f:
            rows = list(openpyxl.load_workbook(f, read_only=True, data_only=True)[sheet_name].iter_rows(values_only=True))
        if not rows:
            return
        has_header = (header_row or 'YES').upper() in ('YES', 'TRUE', '1')
        names = [str(n) for n in rows[0]] if has_header else [f'F{i + 1}' for i in range(len(rows[0]))]
        for row in rows[1:] if has_header else rows:
            yield ({name: None if cell is None else str(cell) for name, cell in zip(names, row)},)
$$;
