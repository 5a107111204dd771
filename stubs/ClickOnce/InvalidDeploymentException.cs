// Stand-in for ClickOnce's InvalidDeploymentException (System.Deployment.Application) off Windows,
// where Mono's System.Deployment.dll holds no such type: what ApplicationDeployment.CurrentDeployment
// throws in a program ClickOnce did not start.
namespace System.Deployment.Application
{
    [Serializable]
    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message)
            : base(message)
        {
        }
    }
}
