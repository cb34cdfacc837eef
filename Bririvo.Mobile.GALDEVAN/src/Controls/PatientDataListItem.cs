namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// A row of the patient's data lists: the record it shows and the group it falls into, by date
/// (year and month) or by title.
/// </summary>
public class PatientDataListItem
{
    public PatientDataListItem(object obj, string title, DateTime groupDate)
    {
        Object = obj;
        Title = title;
        GroupDate = groupDate;
    }

    public PatientDataListItem(object obj, string title, string groupTitle)
    {
        Object = obj;
        Title = title;
        GroupTitle = groupTitle;
    }

    public object Object { get; }

    public string Title { get; }

    public string? Subtitle { get; set; }

    public string? Comment { get; set; }

    public PatientDataListItemCommentType CommentType { get; set; }

    public PatientDataListItemState State { get; set; }

    public int? EmployeeId { get; set; }

    public string? GroupTitle { get; }

    public DateTime? GroupDate { get; }
}
