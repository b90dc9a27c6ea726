/*
 * Monitoring or NoMonitoring, coded as Keyword's Monitoring and Nomonitoring.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum MonitoringNoMonitoring
  {
		//[mM][oO][nN][iI][tT][oO][rR][iI][nN][gG]
		Monitoring	= 945,
		//[nN][oO][mM][oO][nN][iI][tT][oO][rR][iI][nN][gG]
		NoMonitoring	= 966,
  }
}
