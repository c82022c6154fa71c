/*
 * Persists checkbox state in PlayerPrefs. A single UICheckbox on this object is stored as "true"
 * or "false"; otherwise the name of the checked child checkbox is stored. State is restored on
 * enable, and saved on disable and, for child groups, on each child click.
 */
using UnityEngine;

/// <summary>
/// Retains UI Select state between launches.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Saved Option")]
public class UISavedOption : MonoBehaviour
{
	public string keyName;
        
	string key { get { return string.IsNullOrEmpty(keyName) ? "NGUI State: " + name : keyName; } }

	void OnEnable ()
	{
        
		string mValue = PlayerPrefs.GetString(key);
        
		// With nothing stored, controls keep their current state and no click handlers are added.
		if (!string.IsNullOrEmpty(mValue)){
			
			UICheckbox c = GetComponent<UICheckbox>();
			if (c != null) 
			{
				c.isChecked = (mValue == "true");
			}
			else
			{
				UICheckbox[] controls = GetComponentsInChildren<UICheckbox>();
				for (int i = 0, imax = controls.Length; i < imax; ++i)
				{
					UICheckbox cb = controls[i];
			        // Removing before adding keeps repeated enables from registering Save twice.
			        UIEventListener.Get(cb.gameObject).onClick -= Save;
					cb.isChecked = (cb.name == mValue);
					Debug.Log(mValue);
			        UIEventListener.Get(cb.gameObject).onClick += Save;
				}
			}
		}
	}

	void OnDisable () { Save(null); }

	/// <summary>
	/// Save the current value.
	/// </summary>

	void Save (GameObject go)
	{
		UICheckbox c = GetComponent<UICheckbox>();

		if (c != null)
		{
			PlayerPrefs.SetString(key, c.isChecked ? "true" : "false");
		}
		else
		{
			UICheckbox[] controls = GetComponentsInChildren<UICheckbox>();

			for (int i = 0, imax = controls.Length; i < imax; ++i)
			{
				UICheckbox cb = controls[i];

				// The first checked child wins; with none checked, the stored value is left
				// unchanged.
				if (cb.isChecked)
				{
					PlayerPrefs.SetString(key, cb.name);
					break;
				}
			}
		}
	}
}
