/*
 * First item the predicate accepts, or default for T when none does.
 */
using System.Collections.ObjectModel;

namespace Beldevo.General;

public static class CollectionExtensions
{
    public static T Find<T>(this ObservableCollection<T> items, Predicate<T> match) => items.FirstOrDefault(item => match(item));
}
