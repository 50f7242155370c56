// Replacement for the Unity Serializer save plugin: JSONLevelLoader, handed to the load's completion callback.
public class JSONLevelLoader
{
}
