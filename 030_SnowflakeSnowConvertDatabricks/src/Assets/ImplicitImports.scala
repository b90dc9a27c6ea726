import org.apache.spark.sql.SparkSession
