/*
 * Attribute carrying an integer SortOrder set at construction.
 */
using System;

public class OrderAttribute : Attribute
{
    public int SortOrder;

    public OrderAttribute(int sortOrder)
    {
        SortOrder = sortOrder;
    }
}
