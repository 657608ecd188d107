using UnityEngine;
using UnityEngine.UI;

public class GiftSlider : MonoBehaviour
{
    //you have gift for 15s
    int value = 15;


    private Slider slider;
    // Start is called before the first frame update
    public void Start()
    {
        value = 15;
        slider = gameObject.GetComponent<Slider>();
        Invoke("ReduceTime", 1f);
    }


    /// <summary>
    /// Counts down once per second and hides the slider when it reaches 0.
    /// </summary>
    void ReduceTime()
    {
        value--;
        slider.value = value;
        print(value);
        if(value == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Invoke("ReduceTime", 1f);
        }
    }

}
