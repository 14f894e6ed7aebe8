/*
 * An empty MonoBehaviour; it has no fields, methods or behaviour.
 */
using LitJson;

public class RequestContinueEventHandler : UnityEngine.MonoBehaviour {
}
