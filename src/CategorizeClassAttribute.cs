using System;

/// <summary>
/// Names the category under which the editor lists a node class.
/// </summary>
public class CategorizeClassAttribute : Attribute
{
    public string Category;

    public CategorizeClassAttribute(string category)
    {
        Category = category;
    }
}
