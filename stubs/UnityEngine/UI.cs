// Engine stand-in: Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems): text, images, buttons, sliders and input fields keep their state;
// the event system moves the selection with the arrow keys and submits with Return.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>Listeners set in the scene (target and method name, remapped when copied).</summary>
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method)> persistent = new List<(Object, string)>();
        public void AddPersistentListener(Object target, string method) => persistent.Add((target, method));

        internal UnityEventBase CloneRemapped(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method) in persistent) copy.persistent.Add(((Object)Prefabs.Remap(target, map), method));
            return copy;
        }

        protected void InvokePersistent(object arg)
        {
            foreach (var (target, method) in persistent.ToArray())
            {
                if (target == null) continue;
                MethodInfo m = null;
                foreach (MethodInfo c in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    if (c.Name == method && c.GetParameters().Length <= 1 && (m == null || c.GetParameters().Length == 0)) m = c;
                if (m == null) { Debug.LogError("Missing listener " + target.GetType().Name + "." + method); continue; }
                try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => InvokePersistent(null);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg) => InvokePersistent(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }

    public enum MoveDirection { Left, Up, Right, Down, None }

    public class BaseEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
    }
    public class AxisEventData : BaseEventData
    {
        public MoveDirection moveDir;
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public bool sendNavigationEvents = true;
        public GameObject currentSelectedGameObject { get; private set; }

        protected void OnEnable() { current = this; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData());
        public void SetSelectedGameObject(GameObject selected, BaseEventData data)
        {
            if (ReferenceEquals(selected, currentSelectedGameObject)) return;
            GameObject old = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (old != null) foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
            if (selected != null) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(data);
        }

        /// <summary>Each frame the module on this object processes the keys.</summary>
        protected void Update()
        {
            if (current != this) return;
            foreach (BaseInputModule m in GetComponents<BaseInputModule>())
                if (m.enabled) { m.Process(); break; }
        }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem => GetComponent<EventSystem>();
        public abstract void Process();
    }

    /// <summary>Keyboard navigation: arrows move (repeating after 0.5 s, 10 a second), Return submits.</summary>
    public class StandaloneInputModule : BaseInputModule
    {
        int heldFrames;
        MoveDirection heldDir = MoveDirection.None;

        public override void Process()
        {
            bool usedEvent = SendUpdateEventToSelectedObject();
            if (eventSystem.sendNavigationEvents)
            {
                if (!usedEvent) usedEvent |= SendMoveEventToSelectedObject();
                if (!usedEvent) SendSubmitEventToSelectedObject();
            }
        }

        protected bool SendUpdateEventToSelectedObject()
        {
            GameObject selected = eventSystem.currentSelectedGameObject;
            if (selected == null) return false;
            var data = new BaseEventData();
            foreach (IUpdateSelectedHandler h in selected.GetComponents<IUpdateSelectedHandler>()) h.OnUpdateSelected(data);
            return data.used;
        }

        protected bool SendMoveEventToSelectedObject()
        {
            // Reads the four arrow keys directly, whereas Unity's StandaloneInputModule reads the
            // Horizontal and Vertical input axes, so other keys or a gamepad mapped to those axes
            // move nothing in this stub.
            MoveDirection dir = Input.GetKey(KeyCode.LeftArrow) ? MoveDirection.Left : Input.GetKey(KeyCode.RightArrow) ? MoveDirection.Right
                : Input.GetKey(KeyCode.UpArrow) ? MoveDirection.Up : Input.GetKey(KeyCode.DownArrow) ? MoveDirection.Down : MoveDirection.None;
            bool pressed = Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow);
            if (dir == MoveDirection.None) { heldDir = dir; heldFrames = 0; return false; }
            if (pressed || dir != heldDir) { heldDir = dir; heldFrames = 0; }
            else heldFrames++;
            // Repeat is counted in frames, not in seconds as in Unity: a move goes out on the
            // frame the key goes down (heldFrames 0), then at 30, 36, 42 and so on held frames,
            // which matches Unity's 0.5 s delay and 10 moves a second only at 60 frames a second.
            if (heldFrames != 0 && (heldFrames < 30 || (heldFrames - 30) % 6 != 0)) return false;
            GameObject selected = eventSystem.currentSelectedGameObject;
            if (selected == null) return false;
            var data = new AxisEventData { moveDir = dir };
            foreach (IMoveHandler h in selected.GetComponents<IMoveHandler>()) h.OnMove(data);
            return data.used;
        }

        protected bool SendSubmitEventToSelectedObject()
        {
            GameObject selected = eventSystem.currentSelectedGameObject;
            if (selected == null) return false;
            var data = new BaseEventData();
            // Only Return and keypad Enter submit here, where Unity's module reads the Submit
            // input button, and this stub sends no cancel event at all.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
                foreach (ISubmitHandler h in selected.GetComponents<ISubmitHandler>()) h.OnSubmit(data);
            return data.used;
        }
    }
}

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        /// <summary>No layout here: the position from the anchors is the local position.</summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>A UI element that can hold the selection; arrows move to the nearest one in that direction.</summary>
    public class Selectable : UIBehaviour, IMoveHandler, ISelectHandler, IDeselectHandler
    {
        public bool interactable = true;

        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);

        public virtual void OnMove(AxisEventData eventData)
        {
            Vector3 dir = eventData.moveDir == MoveDirection.Left ? Vector3.right * -1 : eventData.moveDir == MoveDirection.Right ? Vector3.right
                : eventData.moveDir == MoveDirection.Up ? Vector3.up : Vector3.down;
            Selectable next = FindSelectable(dir);
            if (next != null) { EventSystem.current.SetSelectedGameObject(next.gameObject); eventData.Use(); }
        }

        /// <summary>Among active interactable selectables, the one that best lies in this direction and is nearest.</summary>
        public Selectable FindSelectable(Vector3 dir)
        {
            Selectable best = null;
            float bestScore = float.NegativeInfinity;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Selectable s in go.GetComponents<Selectable>())
                {
                    if (s == this || !s.interactable || !s.enabled) continue;
                    Vector3 v = s.transform.position - transform.position;
                    float dot = Vector3.Dot(dir, v);
                    if (dot <= 0) continue;
                    float score = dot / v.sqrMagnitude;
                    if (score > bestScore) { bestScore = score; best = s; }
                }
            }
            return best;
        }
    }

    public class Button : Selectable, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
            eventData?.Use();
        }
    }

    /// <summary>Left and right change the value by one step; up and down move the selection.</summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        float Step => wholeNumbers ? 1f : (maxValue - minValue) * 0.1f;

        public override void OnMove(AxisEventData eventData)
        {
            if (interactable && eventData.moveDir == MoveDirection.Left) { value -= Step; eventData.Use(); }
            else if (interactable && eventData.moveDir == MoveDirection.Right) { value += Step; eventData.Use(); }
            else base.OnMove(eventData);
        }
    }

    /// <summary>While focused it takes typed text (Input.inputString) and Backspace; Return ends the edit, Escape reverts it.</summary>
    public class InputField : Selectable, IUpdateSelectedHandler, ISubmitHandler
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        string current = "";
        string original = "";

        public bool isFocused { get; private set; }
        public string text
        {
            get => current;
            set
            {
                string v = value ?? "";
                if (v == current) return;
                current = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField()
        {
            if (!isFocused) original = current;
            isFocused = true;
        }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { base.OnDeselect(eventData); EndEdit(); }
        public void OnSubmit(BaseEventData eventData) { ActivateInputField(); }

        void EndEdit()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(current);
        }

        public void OnUpdateSelected(BaseEventData eventData)
        {
            if (!isFocused) return;
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) { EndEdit(); eventData.Use(); return; }
            if (Input.GetKeyDown(KeyCode.Escape)) { text = original; EndEdit(); eventData.Use(); return; }
            var sb = new StringBuilder(current);
            if (Input.GetKey(KeyCode.Backspace) && sb.Length > 0) sb.Length--;
            foreach (char c in Input.inputString)
                if (c == '\b') { if (sb.Length > 0) sb.Length--; }
                else if (!char.IsControl(c)) sb.Append(c);
            text = sb.ToString();
            eventData.Use();
        }
    }
}
