/*
 * Defines an entity type enum whose only member is FileOp.
 */
using System;

namespace WELSAVIO.Business.Entity {
    public enum Type { FileOp }
}
