/*
 * Shows the child Label once the object has been active for more than five seconds. After that, a
 * click on the object invokes descriptFinish and then hides the object.
 */
using UnityEngine;

public class Guide :   MonoBehaviour
{
    private float time;
    private bool isShow;
    public DescriptFinish descriptFinish;
    public delegate void DescriptFinish();
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick += IsClick;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > 5 && !isShow)
        {
            isShow = true;
            transform.FindChild("Label").gameObject.SetActive(true);
        }
    }
    public void IsClick(GameObject go )
    {
        // Clicks before the label appears do nothing, and descriptFinish is not called.
        if (isShow)
        {
            descriptFinish.Invoke();
            gameObject.SetActive(false);
        }
    }
}
