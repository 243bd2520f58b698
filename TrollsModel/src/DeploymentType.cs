/*
 * Deployment kinds with fixed numbers, from Live at 0 to Testing at 3.
 */
namespace TrollsModel
{
    public enum DeploymentType
    {
        Live = 0,
        Dev = 1,
        Local = 2,
        Testing = 3,
    }
}
