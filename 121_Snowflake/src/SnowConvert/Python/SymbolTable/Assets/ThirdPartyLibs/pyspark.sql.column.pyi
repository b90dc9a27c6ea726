# PySpark's public pyspark.sql.column (Column), as its API reference documents it.
from typing import Any

class Column:
    def cast(self, dataType: Any) -> Column: ...
