/*
 * Button handler that writes both dropdowns' selected indices to the label, e.g. "Selected
 * values:\n2 - 0", or an error while the placeholder dropdown's value is -1.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString() : "Error: Please make a selection";
    }

}
