/*
 * Threads push paths onto one shared stack without locks, and PopAll takes the whole chain at
 * once.
 */
using System.Threading;

namespace Pathfinding.Util {
	public class LockFreeStack {
		public Path head;

		public LockFreeStack () {

		}

		public void Push (Path p) {
			while (true) {

				p.next = head;

				// Sets head to p only if head still equals p.next; otherwise another push got in
				// first, so loop.
				Path cmp = Interlocked.CompareExchange(ref head,p,p.next);

				if (cmp == p.next) {
					break;
				}
			}
		}

		public Path PopAll () {
			return Interlocked.Exchange(ref head, null);
		}
	}
}
