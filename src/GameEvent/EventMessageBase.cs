namespace GameEvent
{
    /// <summary>
    /// A message to a creature: the model says whose it is, the action which of that model's
    /// states it carries.
    /// </summary>
    public class EventMessageBase
    {
        public EventMessageModel eventMessageModel;
        public int eventMessageAction;
    }
}
