// Stand-in for the inspector plug-in's [Separator] attribute: a heading that the Unity editor
// draws above a field; at run time it does nothing.
public class SeparatorAttribute : System.Attribute
{
    public SeparatorAttribute(string title) { }
}
