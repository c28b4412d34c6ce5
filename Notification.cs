using UnityEngine;

/// <summary>
/// Notification event message.
/// </summary>
public class Notification
{
    /// <summary>
    /// sender and name identify the event, and data carries an optional payload.
    /// </summary>
    public Component sender;
    public string name;
    public object data;

    /// <summary>
    /// Notification without data.
    /// </summary>
    /// <param name="aSender">Sender of the notification.</param>
    /// <param name="aName">Notification name.</param>
    public Notification(Component aSender, string aName)
    {
        sender = aSender;
        name = aName;
        // Without data the payload is null, so receivers can test for it.
        data = null;
    }

    /// <summary>
    /// Notification with a specified name / data.
    /// </summary>
    public Notification(Component aSender, string aName, object aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
