namespace RaltaLia.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Reflection;

	/// <summary>
	/// Generic Control Thread Safe calls.
	/// </summary>
	internal class LVThreadSafe
	{
        private delegate void ControlCallback(Control control);
        private delegate void ControlColorCallback(Control control, Color color);
        private delegate void ControlObjectCallback(Control control, object property);
        private delegate object GetObjectControlCallback(Control control);
        private delegate Point GetPointControlCallback(Control control);
        private delegate void FormCallback(Form form);
        private delegate void ToolTipControlTextCallback(ToolTip toolTip, Control control, string text);
        private delegate void ControlSelectedObjectCallback(PropertyGrid control, object selectedObject);
        private delegate object GetPropertyCallback(object o, string property);
        private delegate void SetPropertyCallback(object o, string property, object val);
        private delegate void SetPropertyFromResKeyDelegate(Control control, Type strings, string[] keys, string[] separators, string property, object index);

        /// <summary>
        /// Thread Safe call for setting textbox text.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="newText">The new text to set.</param>
        public static void SetText(Control control, object newText)
        {
            // Do not do anything if control is null.
            if (control == null) return;

            // Every failure, including a disposed control or a handle not yet created, is
            // swallowed here; callers get no signal that the update was lost.
            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Queued with BeginInvoke and not waited on, so the caller returns before the
                    // text changes; the call re-enters this method on the UI thread, where
                    // InvokeRequired is false.
                    control.BeginInvoke(
                        new LVThreadSafe.ControlObjectCallback(LVThreadSafe.SetText),
                        new object[] { control, newText });
                }
                else
                {
                    // The cast throws if newText is not a string, and the catch below swallows it,
                    // so a wrong type leaves the text unchanged with no error.
                    control.Text = (String)newText;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for getting the text of a control.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static string GetText(Control control)
        {
            // Do not do anything is the control is null.
            if (control == null) return "";

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // BeginInvoke followed at once by EndInvoke blocks this thread until the UI
                    // thread runs the getter, so a UI thread that is itself waiting on this one
                    // deadlocks.
                    IAsyncResult asyncResult = control.BeginInvoke(
                        new LVThreadSafe.GetObjectControlCallback(GetText), new object[] { control });
                    return (String)control.EndInvoke(asyncResult);
                }
                else
                {
                    return control.Text;
                }
            }
            catch (Exception)
            {
                // An empty string is returned both for a failed read and for a control whose text
                // really is empty; callers cannot tell them apart.
                return "";
            }
        }

        /// <summary>
        /// Thread Safe call for getting the location of a control.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static Point GetLocation(Control control)
        {
            // Do not do anything is the control is null.
            if (control == null) return Point.Empty;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Blocks until the UI thread answers, the same as GetText.
                    IAsyncResult asyncResult = control.BeginInvoke(
                        new LVThreadSafe.GetPointControlCallback(GetLocation), new object[] { control });
                    return (Point)control.EndInvoke(asyncResult);
                }
                else
                {
                    return control.Location;
                }
            }
            catch (Exception)
            {
                // Point.Empty on failure is the same value as a control placed at the origin.
                return Point.Empty;
            }
        }

        /// <summary>
        /// Thread Safe call for getting textbox's font.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static Font GetFont(Control control)
        {
            // Do not do anything is the control is null.
            if (control == null) return null;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Blocks until the UI thread answers; the Font returned is the control's own
                    // instance.
                    IAsyncResult asyncResult = control.BeginInvoke(
                        new LVThreadSafe.GetObjectControlCallback(GetFont), new object[] { control });
                    return (Font)control.EndInvoke(asyncResult);
                }
                else
                {
                    return control.Font;
                }
            }
            catch (Exception)
            {
                // Null is returned both for a null control and for a failed read.
                return null;
            }
        }

        /// <summary>
        /// Thread Safe call for setting control's visibility.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="visible">The value to set visible to.</param>
        public static void SetVisible(Control control, object visible)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(
                        new LVThreadSafe.ControlObjectCallback(LVThreadSafe.SetVisible),
                        new object[] { control, visible });
                }
                else
                {
                    // The cast throws for anything but a boxed bool, and the catch swallows it.
                    control.Visible = (bool)visible;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting textbox's enabled.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="enable">The value to set enable to.</param>
        public static void SetEnable(Control control, object enable)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(
                        new LVThreadSafe.ControlObjectCallback(LVThreadSafe.SetEnable), 
                        new object[] { control, enable });
                }
                else
                {
                    // The cast throws for anything but a boxed bool, and the catch swallows it.
                    control.Enabled = (bool)enable;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting control's foreground color.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="color">The color to set the foreground to.</param>
        public static void SetForeColor(Control control, Color color)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Color is a struct and is boxed into the argument array, so the value queued
                    // is the one passed in at the time of the call.
                    control.BeginInvoke(new LVThreadSafe.ControlColorCallback(SetForeColor), new object[] { control, color });
                }
                else
                {
                    control.ForeColor = color;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting control's background color.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="color">The color to set the background to.</param>
        public static void SetBackColor(Control control, Color color)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(new LVThreadSafe.ControlColorCallback(SetBackColor), new object[] { control, color });
                }
                else
                {
                    control.BackColor = color;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting a tooltips text on a control
        /// </summary>
        /// <param name="toolTip">The tooltip to act on.</param>
        /// <param name="control">The control to act on.</param>
        /// <param name="text">The text to set the tooltip to be.</param>
        public static void SetToolTip(ToolTip toolTip, Control control, string text)
        {
            // Do not do anything is the control is null.
            if (control == null || toolTip == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Only the control's thread is checked; the tooltip itself is assumed to
                    // belong to that same thread.
                    control.BeginInvoke(new LVThreadSafe.ToolTipControlTextCallback(SetToolTip), new object[] { toolTip, control, text });
                }
                else
                {
                    toolTip.SetToolTip(control, text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for refreshing a control
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static void Refresh(Control control) 
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // Queued, so the repaint happens later on the UI thread and not before this
                    // method returns.
                    control.BeginInvoke(new LVThreadSafe.ControlCallback(Refresh), new object[] { control });
                }
                else
                {
                    control.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for Showing a control
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static void Show(Control control)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(new LVThreadSafe.ControlCallback(Show), new object[] { control });
                }
                else
                {
                    control.Show();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for Hiding a control
        /// </summary>
        /// <param name="control">The control to act on.</param>
        public static void Hide(Control control)
        {
            // Do not do anything is the control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(new LVThreadSafe.ControlCallback(Hide), new object[] { control });
                }
                else
                {
                    control.Hide();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for Closing a form
        /// </summary>
        /// <param name="form">The form to act on.</param>
        public static void Close(Form form)
        {
            // Do not do anything is the control is null.
            if (form == null) return;

            try
            {
                // Check for possible cross threading.
                if (form.InvokeRequired)
                {
                    // Queued, so the form may still be open when this call returns.
                    form.BeginInvoke(new LVThreadSafe.FormCallback(Close), new object[] { form });
                }
                else
                {
                    form.Close();
                }
            }
            catch (Exception)
            {
            }
        }

    	/// <summary>
    	/// Thread Safe call for selecting item in a PropertyGrid
    	/// </summary>
    	/// <param name="control">The property grid to act on.</param>
    	/// <param name="selectedObject">The object to select.</param>
    	public static void SelectObject(PropertyGrid control, object selectedObject)
    	{
    		// Do not do anything is the control is null.
			if (control == null) return;

			try
			{
				// Check for possible cross threading.
				if (control.InvokeRequired)
				{
					control.BeginInvoke(
						new LVThreadSafe.ControlSelectedObjectCallback(SelectObject), 
						new object[] { control, selectedObject });
				}
				else
				{
					// Queued off the UI thread like the other setters; a later call on the UI
					// thread can run before this one.
					control.SelectedObject = selectedObject;
				}
			}
			catch (Exception)
			{
			}
    	}

        /// <summary>
        /// Thread Safe call for scaling a control
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="size">The size to set the control to.</param>
        public static void Size(Control control, object size)
        {
            // Do not do anything is the control is null.
            if ((control == null) || (!(size is Size))) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    control.BeginInvoke(
                        new LVThreadSafe.ControlObjectCallback(LVThreadSafe.Size), new object[] { control, size });
                }
                else
                {
                    control.Size = (Size)size;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting generic text properties.
        /// </summary>
        /// <param name="o">The object to act on.</param>
        /// <param name="property">The property to set on the object.</param>
        /// <param name="val">The value to set on the object's property.</param>
        public static void SetProperty(object o, string property, object val)
        {
            // Do not do anything if object is null.
            if (o == null) return;

            // Get the type object.
            Type type = o.GetType();

            try
            {
                // InvokeRequired is found by reflection, so any object exposing it and a
                // BeginInvoke(Delegate, object[]) can be used, not only Control; anything else
                // fails and is swallowed.
                PropertyInfo invokeRequiredInfo = type.GetProperty("InvokeRequired");
                if (invokeRequiredInfo == null) throw new Exception("Invalid property.");

                // Check for possible cross threading.
                if ((bool)invokeRequiredInfo.GetValue(o, null))
                {
                    MethodInfo methodInfo = type.GetMethod(
                        "BeginInvoke",
                        new Type[] { typeof(Delegate), typeof(object[]) }
                        );
                    if (methodInfo == null) throw new Exception("Invalid method.");

                    // Invoke the BeginInvoke method.
                    methodInfo.Invoke(o, new object[] { new LVThreadSafe.SetPropertyCallback(SetProperty), new object[] { o, property, val } });
                }
                else
                {
                    // Get the property to set.
                    PropertyInfo potentialProperty = type.GetProperty(property);

                    // Check that property is valid.
                    if (potentialProperty == null)
                    {
                        throw new Exception("Invalid property.");
                    }
                    else
                    {
                        // Check to see if this is the right type of property to set.
                        if (potentialProperty.PropertyType != val.GetType())
                            throw new Exception("Invalid property type.");
                        else
                            potentialProperty.SetValue(o, val, null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for setting control's Text property from a resource key.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="strings">The strings resource to draw from.</param>
        /// <param name="key">The key to look up in the resource.</param>
        /// <param name="property">The string property to set.</param>
        /// <param name="index">The index of the value to set.</param>
        public static void SetPropertyFromResKey(Control control, Type strings, string key, string property, object index)
        {
            // A single key is wrapped with one empty separator, so the text set is just that
            // resource value.
            string[] keys = new string[]{key};
            string[] separators = new string[]{""};
            SetPropertyFromResKey(control, strings, keys, separators, property, index);
        }
        
        /// <summary>
        /// Thread Safe call for setting control's Text property from a resource key.
        /// </summary>
        public static void SetPropertyFromResKey(Control control, Type strings, string key)
        {
            SetPropertyFromResKey(control, strings, key, "Text", null);
        }

        /// <summary>
        /// Thread Safe call for setting a control's string property from a resource key.
        /// </summary>
        public static void SetPropertyFromResKey(Control control, Type strings, string key, string property)
        {
            SetPropertyFromResKey(control, strings, key, property, null);
        }

        /// <summary>
        /// Thread Safe call for setting control's Text property from resource keys.
        /// </summary>
        /// <param name="control">The control to act on.</param>
        /// <param name="strings">The strings resource to draw from.</param>
        /// <param name="keys">The keys to look up in the resource.</param>
        /// <param name="separators">The separators placed before each value.</param>
        /// <param name="property">The string property to set.</param>
        /// <param name="index">The index of the value to set.</param>
        public static void SetPropertyFromResKey(Control control, Type strings, string[] keys, string[] separators, string property, object index)
        {
            PropertyInfo stringsKey, propToSet;
            // keys is read before the null check on control, so a null keys array throws here,
            // outside the try block.
            object[] keyvals = new object[keys.Length];

            string litv_set=""; //holds our set string
            
            // Do not do anything if control is null.
            if (control == null) return;

            try
            {
                // Check for possible cross threading.
                if (control.InvokeRequired)
                {
                    // The whole call, lookups included, is repeated on the UI thread; nothing is
                    // resolved before marshalling.
                    control.BeginInvoke(
                        new LVThreadSafe.SetPropertyFromResKeyDelegate(LVThreadSafe.SetPropertyFromResKey),
                        new object[] { control, strings, keys, separators, property, index });
                }
                else
                {
                    Type controltype = control.GetType();

                    for (int i=0; i<keys.Length; i++)
                    {
                        stringsKey = strings.GetProperty(keys[i],
                            BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        // GetValue is called with a null target, so only static properties of
                        // strings work; a missing key gives null and throws, and the text is not
                        // set.
                        keyvals[i] = stringsKey.GetValue(null,null);
                    }

                    // Separators drive the join: each one is placed before the value with the same
                    // position. Example: separators {"", " - "} and values {"A","B"} give "A - B".
                    // Keys beyond the separator count are dropped, and extra separators are
                    // appended with no value.
                    for (int i=0; i<separators.Length; i++)
                    {
                        if (i<keys.Length) litv_set += separators[i] + keyvals[i];
                        else litv_set += separators[i];
                    }
                    
                    // Get the property to set.
                    propToSet = controltype.GetProperty(property);
                    
                    // With an index, the property value is treated as an indexed collection and
                    // the text goes into that slot, for example one column header.
                    if (index!=null)
                    {
                        object iface = propToSet.GetValue(control,null);
                        PropertyInfo indexProp = null;
                        MemberInfo[] indexers = iface.GetType().GetDefaultMembers();
                        
                        // If several default members are properties, the last one found is used;
                        // if none are, indexProp stays null and the set fails silently.
                        for (int i=0; i<indexers.Length; i++)
                        {
                            if (indexers[i].MemberType==MemberTypes.Property)
                            {
                                indexProp = (PropertyInfo)indexers[i];
                            }
                        }
                        
                        object[] ipar=new object[]{index};
                        indexProp.SetValue(iface, litv_set, ipar);

                    }
                    else
                    {
                        propToSet.SetValue(control, litv_set,null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Thread Safe call for getting generic properties.
        /// </summary>
        /// <param name="o">The object to act on.</param>
        /// <param name="property">The property to get on the object.</param>
        public static object GetProperty(object o, string property)
        {
            // Do not do anything if object is null.
            if (o == null) return null;

            // Define the method info
            MethodInfo endeMethodInfo;

            // Get the type object.
            Type type = o.GetType();

            try
            {
                // The reflection lookups are the same as in SetProperty, so objects without these
                // members fail into the catch.
                PropertyInfo invokeRequiredInfo = type.GetProperty("InvokeRequired");
                if (invokeRequiredInfo == null) throw new Exception("Invalid property.");

                // Check for possible cross threading.
                if ((bool)invokeRequiredInfo.GetValue(o, null))
                {
                    // Get the begin invoke method.
                    MethodInfo beginInvokeInfo = type.GetMethod(
                        "BeginInvoke",
                        new Type[] { typeof(Delegate), typeof(object[]) }
                        );
                    if (beginInvokeInfo == null) throw new Exception("Invalid method.");

                    // Get the end invoke method.
                    endeMethodInfo = type.GetMethod("EndInvoke");
                    if (endeMethodInfo == null) throw new Exception("Invalid method.");

                    // Invoke the BeginInvoke method.
                    IAsyncResult asyncResult = 
                        (IAsyncResult)beginInvokeInfo.Invoke(o, new object[] { new LVThreadSafe.GetPropertyCallback(GetProperty), new object[] { o, property } });

                    // Invoke the EndInvoke method.
                    return endeMethodInfo.Invoke(o, new object[] { asyncResult });
                }
                else
                {
                    // Get the property to get.
                    PropertyInfo potProperty = type.GetProperty(property);

                    // Check that property is valid.
                    if (potProperty == null) throw new Exception("Invalid property.");
                    else return potProperty.GetValue(o, null);
                }
            }
            catch (Exception)
            {
                // Failure returns an empty string, not null, so callers cannot tell it apart from
                // a string property whose value is empty.
                return "";
            }
        }
	}
}
