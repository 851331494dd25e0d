/*
 * Gives a button press feedback: pointer down enlarges the child "Image" to 1.3 times, and pointer
 * up restores it to normal size. Start ensures an EventTrigger exists before registering both
 * listeners on it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Fanhuidianxia : MonoBehaviour
{
	private Image image;

	private void Start()
	{
		EventTrigger eventTrigger = this.transform.gameObject.GetComponent<EventTrigger>();
		// AddEventTrigger fetches the EventTrigger with GetComponent, so it has to exist before
		// the two registrations below.
		if (eventTrigger == null)
		{
			eventTrigger = this.transform.gameObject.AddComponent<EventTrigger>();
		}
		this.image = this.transform.Find("Image").GetComponent<Image>();
		this.AddEventTrigger(this.transform, EventTriggerType.PointerDown, new UnityAction<BaseEventData>(this.BianseDown));
		this.AddEventTrigger(this.transform, EventTriggerType.PointerUp, new UnityAction<BaseEventData>(this.BianseUp));
	}

	/// <summary>
	/// Appends a new entry, so calling it twice for the same event type adds two listeners.
	/// </summary>
	public void AddEventTrigger(Transform insObject, EventTriggerType eventType, UnityAction<BaseEventData> myFunction)
	{
		EventTrigger component = insObject.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = eventType;
		entry.callback.AddListener(myFunction);
		component.triggers.Add(entry);
	}

	private void BianseDown(BaseEventData arg0)
	{
		this.image.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
	}

	private void BianseUp(BaseEventData arg0)
	{
		this.image.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
