using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DALRARIA.Ui
{

    public class MyToggleGroup
    {
        private Toggle _currentOn;
        private List<Toggle> _toggles = new List<Toggle>();

        public void Add(Toggle toggle)
        {
            if (_toggles.Contains(toggle))
                throw new InvalidOperationException();

            _toggles.Add(toggle);
            if (_toggles.Count == 1)
            {
                toggle.isOn = true;
                _currentOn = toggle;
            }
            else
            {
                toggle.isOn = false;
            }

            toggle.onValueChanged.AddListener((b) =>
            {
                toggleOnChanged(toggle);
            });
        }

        private void toggleOnChanged(Toggle toggle)
        {
            if (!toggle.isOn && toggle == _currentOn)
            {
                _currentOn = null;
                toggle.isOn = true;
            }
            else if (toggle.isOn && toggle != _currentOn)
            {
                Toggle toggleOff = _currentOn;
                _currentOn = toggle;

                if (toggleOff != null)
                {
                    toggleOff.isOn = false;
                }
            }
        }
    }

}
