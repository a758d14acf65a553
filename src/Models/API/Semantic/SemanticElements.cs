namespace UMKBRequests.Models.API.Semantic
{
    // Element types of the semantic responses and requests; nothing in this library reads their
    // members.
    public class Concept
    {
    }

    public class fieldsBel
    {
    }

    public class fieldsValue
    {
    }

    public class Plex
    {
    }

    public class PlexNewBigId
    {
    }

    public class SfinxSearchConcept
    {
    }

    public class ParsingScenario
    {
    }

    public class NextArm
    {
    }
}
