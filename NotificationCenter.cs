using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shared centre: a posted Notification goes at once, through SendMessage, to every observer
/// of its name, so handlers with and without the Notification parameter both run.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter = new NotificationCenter();

    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        return defaultCenter;
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    public void PostNotification(Notification aNotification)
    {
        if (!observers.ContainsKey(aNotification.name))
        {
            return;
        }
        // Observers of a scene that has been unloaded are destroyed, and are dropped here.
        observers[aNotification.name].RemoveAll(observer => !observer);
        foreach (Component observer in observers[aNotification.name].ToArray())
        {
            observer.SendMessage(aNotification.name, aNotification);
        }
    }
}
