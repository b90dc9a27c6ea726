# PySpark's public pyspark.sql.group (GroupedData), as its API reference documents it.
from pyspark.sql.column import Column
from pyspark.sql.dataframe import DataFrame

class GroupedData:
    def agg(self, *exprs: Column) -> DataFrame: ...
    def count(self) -> DataFrame: ...
