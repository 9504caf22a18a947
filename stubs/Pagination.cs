// Stand-in for MvcContrib's paging (MvcContrib.Pagination), which no registry serves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MvcContrib.Pagination
{
    /// <summary>Where one page of a sequence stands.</summary>
    public interface IPagination : IEnumerable
    {
        int PageNumber { get; }
        int PageSize { get; }
        int TotalItems { get; }
        int TotalPages { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
    }

    /// <summary>The items of one page of a sequence.</summary>
    public interface IPagination<T> : IPagination, IEnumerable<T>
    {
    }

    public class Pagination<T> : IPagination<T>
    {
        private readonly List<T> _items;

        /// <summary>
        /// The count and the page's items are read here, when the page is made; MvcContrib's
        /// AsPagination returns a LazyPagination that runs its query only on first use.
        /// </summary>
        public Pagination(IQueryable<T> source, int pageNumber, int pageSize)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItems = source.Count();
            _items = source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public int PageNumber { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItems { get; private set; }
        public int TotalPages { get { return (TotalItems + PageSize - 1) / PageSize; } }
        public bool HasPreviousPage { get { return PageNumber > 1; } }
        public bool HasNextPage { get { return PageNumber < TotalPages; } }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class PaginationExtensions
    {
        public static IPagination<T> AsPagination<T>(this IQueryable<T> source, int pageNumber, int pageSize)
        {
            return new Pagination<T>(source, pageNumber, pageSize);
        }

        public static IPagination<T> AsPagination<T>(this IEnumerable<T> source, int pageNumber, int pageSize)
        {
            return new Pagination<T>(source.AsQueryable(), pageNumber, pageSize);
        }
    }
}
