public interface ThrowItem
{
    EventObject getEventObject();
    void throwing(EventObjectItem item);
}
