/*
 * Declares an empty public class that carries no data or behavior.
 */
namespace Welrotec.PatchPublisher.SvmService {
    public class ServiceEndPointContext {
    }
}
